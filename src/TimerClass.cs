/*
 * Once startTimer runs, sends OnTimerFire with TimerID to Target every FireTime seconds until
 * StopTimer; the pause and resume messages freeze the time left and restore it.
 */
using UnityEngine;

public class TimerClass : MonoBehaviour {

	public int TimerID = 0;

	public float FireTime = 1.0f;

	public GameObject Target;

	private bool bRunning = false;

	private bool bPaused = false;

	private float nextFireTime = 0;

	// time left to the next fire while paused
	private float remainingTime = 0;

	// Update is called once per frame
	void Update () {

		if (bRunning && !bPaused && Time.time >= nextFireTime) {
			// Adding to the due time rather than to now keeps the schedule from drifting on late
			// frames, with at most one fire per frame.
			nextFireTime += FireTime;
			Target.SendMessage ("OnTimerFire", TimerID);
		}

	}

	public void startTimer()
	{
		nextFireTime = Time.time + FireTime;
		bRunning = true;
		bPaused = false;
	}

	public void StopTimer()
	{
		bRunning = false;
	}

	void OnPauseGame()
	{
		if (bRunning && !bPaused) {
			remainingTime = nextFireTime - Time.time;
			bPaused = true;
		}
	}

	void OnResumeGame()
	{
		if (bPaused) {
			nextFireTime = Time.time + remainingTime;
			bPaused = false;
		}
	}

}
