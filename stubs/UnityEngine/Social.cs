// Stand-in for Unity's Social API as Google Play Games serves it: sign-in, achievements and leaderboards. No service is
// reached: each call writes a log line with what it got and answers success.
using System;

namespace UnityEngine {

	public static class Social {

		public static LocalUser localUser = new LocalUser ();

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log ("Social.ReportProgress " + achievementID + " " + progress);
			callback (true);
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log ("Social.ReportScore " + board + " " + score);
			callback (true);
		}
	}

	public class LocalUser {

		public void Authenticate (Action<bool> callback)
		{
			Debug.Log ("Social.localUser.Authenticate");
			callback (true);
		}
	}
}
