// Stand-in for NGUI's UIButtonMessage: a click on the button sends functionName to target, or to the button's own
// object when target is unset.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {

	public GameObject target;

	public string functionName;

	void OnClick ()
	{
		GameObject receiver = target ? target : gameObject;
		receiver.SendMessage (functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
