// Stand-ins for Prime31's Android plug-ins: Flurry analytics, AdMob banners and Chartboost interstitials. No ad or
// analytics service is reached: each call writes a log line, and a created banner arrives blank at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroid {

	public static void createBanner (AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log ("AdMobAndroid.createBanner " + type + " " + placement);
		AdMobAndroidManager.OnReceivedAd ();
	}

	public static void hideBanner (bool shouldHide)
	{
		Debug.Log ("AdMobAndroid.hideBanner " + shouldHide);
	}
}

public static class AdMobAndroidManager {

	public static event Action receivedAdEvent;

#pragma warning disable 67 // raised only when an ad fails, which the blank banner never does
	public static event Action<string> failedToReceiveAdEvent;
#pragma warning restore 67

	internal static void OnReceivedAd ()
	{
		if (receivedAdEvent != null)
			receivedAdEvent ();
	}
}

public static class FlurryAndroid {

	public static void logEvent (string eventName, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string> ();
		foreach (KeyValuePair<string, string> pair in parameters)
			pairs.Add (pair.Key + "=" + pair.Value);
		Debug.Log ("FlurryAndroid.logEvent " + eventName + " " + string.Join (" ", pairs));
	}
}

public static class ChartboostAndroid {

	public static void showInterstitial (string location)
	{
		Debug.Log ("ChartboostAndroid.showInterstitial " + location);
	}
}
