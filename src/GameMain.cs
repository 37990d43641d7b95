/*
 * Signs the local user in at start, keeping the outcome in googlePlayActivated, and shows a
 * Chartboost interstitial for a named location.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {

	public bool bResumeGame = false;

	public bool bMainMenu = false;

	public bool googlePlayActivated = false;

	// Use this for initialization
	void Start () {

		Social.localUser.Authenticate ((bool success) => {
			googlePlayActivated = success;
		});

	}

	public void ShowChartboosPlacement(string location)
	{
		ChartboostAndroid.showInterstitial (location);
	}

}
