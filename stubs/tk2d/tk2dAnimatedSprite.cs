// Stand-in for 2D Toolkit's tk2dAnimatedSprite: plays the clip that its prefab names, for the length that its prefab
// gives, from its start. Nothing is drawn.
using UnityEngine;

public class tk2dAnimatedSprite : MonoBehaviour {

	public string clip;

	public float length;

	private float startTime;

	void Start ()
	{
		startTime = Time.time;
	}

	public bool IsPlaying (string name)
	{
		return name == clip && (!started || Time.time < startTime + length);
	}
}
