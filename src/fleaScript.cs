/*
 * Passes a click on this flea to Target as OnFleaTouched, if Target is set.
 */
using UnityEngine;

public class fleaScript : MonoBehaviour {

	public int fleaType = 0;

	public int fleaScore = 0;

	public GameObject Target;

	void OnMouseDown()
	{
		if (Target)
			Target.SendMessage ("OnFleaTouched", gameObject);
	}

}
