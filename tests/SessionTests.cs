/*
 * Covers what spans a level: pause, sound, quitting, saving and resuming, achievements, and the ad
 * and analytics calls, checked through labels, the save file and the stubbed services' log lines.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SessionTests : GameTest {

	[Fact]
	public void PauseHoldsTimeSpawningTapsAndTimeOutUntilPlay ()
	{
		Play ("wait 0.5", "click GoButton", "wait 2", "click PauseButton");
		Assert.NotNull (GameObject.Find ("PausePanel(Clone)"));
		// 80 s paused runs past the 72 s level time, yet the clock, spawning, taps and the
		// time-out all hold.
		Play ("wait 80", "tap", "touch");
		Assert.Equal ("00:00:02", Label ("HudTimeLabel"));
		Assert.Empty (helper.fleaList);
		Assert.Equal (0, helper.allHitNumber);
		Assert.Null (GameObject.Find ("GameOver(Clone)"));
		// The first spawn timer, due 3 s after Go, had 1 s left at the pause, so 1.3 s of play
		// brings one flea.
		Play ("click PlayButton", "wait 1.3");
		Assert.Null (GameObject.Find ("PausePanel(Clone)"));
		Assert.Equal ("00:00:04", Label ("HudTimeLabel"));
		Assert.Single (helper.fleaList);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesTheHudCamera ()
	{
		AudioSource sound = GameObject.Find ("Camera").GetComponent<AudioSource> ();
		Assert.Contains ("Camera (muted)", Play ("click SoundButton"));
		Assert.True (sound.mute);
		Play ("click SoundButton");
		Assert.False (sound.mute);
	}

	[Theory]
	[InlineData ("click MenuButton")]
	[InlineData ("key Escape")]
	public void QuitSavesHidesTheBannerAndGoesToTheMainMenu (string quit)
	{
		Play ("wait 0.5", "click GoButton", "wait 1");
		// The file is deleted first, so finding it afterwards shows that the quit wrote it;
		// level=0 is the first level.
		File.Delete (SaveFile);
		Play (quit);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.True (File.Exists (SaveFile));
		Assert.NotEqual (0, Logged ("AdMobAndroid.hideBanner True"));
		Assert.Equal (1, Logged ("FlurryAndroid.logEvent QuitToMainMenu level=0"));
	}

	[Fact]
	public void SavedProgressComesBackOnResumeOnly ()
	{
		Play ("wait 0.1");
		helper.Score = 1234;
		helper.LevelNum = 2;
		helper.maxnum04 = 7;
		Play ("click MenuButton");
		// A resumed game reads the save: LevelNum 2 shows as level 3, whose goal and time are 14
		// and 1:36.
		helper = Program.Build (true);
		Play ("wait 0.1");
		string[] labels = { "HudLevelLabel", "HudScoreLabel", "lmax_num04", "FleaCount001", "Seconds01" };
		Assert.Equal (new[] { "3", "1,234", "7", "14", "36" }, System.Array.ConvertAll (labels, Label));
		// Without resume, the save is not read, and level 1 starts at score 0.
		helper = Program.Build (false);
		Play ("wait 0.1");
		Assert.Equal (new[] { "1", "0" }, new[] { Label ("HudLevelLabel"), Label ("HudScoreLabel") });
	}

	[Fact]
	public void ASaveOfAnotherVersionIsIgnored ()
	{
		Directory.CreateDirectory (Application.persistentDataPath);
		using (BinaryWriter writer = new BinaryWriter (File.Create (SaveFile))) {
			// A save whose version string the game does not accept is ignored, along with the six
			// numbers after it.
			writer.Write ("version 2.0");
			for (int i = 0; i < 6; i++)
				writer.Write (5);
		}
		helper = Program.Build (true);
		Play ("wait 0.1");
		Assert.Equal (new[] { 0, 0, 0 }, new[] { helper.Score, helper.LevelNum, helper.maxnum01 });
	}

	/// <summary>
	/// Hits out of 40 taps: 14 is 35 %, 18 is 45 %, 22 is 55 %, 26 is 65 % and 30 is 75 %; each
	/// must report only the tier named beside it.
	/// </summary>
	[Theory]
	[InlineData (14, "30")]
	[InlineData (18, "40")]
	[InlineData (22, "50")]
	[InlineData (26, "60")]
	[InlineData (30, "70")]
	public void AnAccuracyTierIsReportedOnceALevelAndAgainAfterTheNext (int hitsOf40, string tier)
	{
		for (int level = 1; level <= 2; level++) {
			Play ("wait 0.5", "click GoButton");
			helper.hitNumber = hitsOf40;
			helper.allHitNumber = 40;
			Play ("wait 1");
			Assert.Equal (level, Logged ("Social.ReportProgress YOUR_ACHIEVEMENT_ID_" + tier + " 100"));
			// Meeting all four goals ends the level, so that Next opens the second level, where
			// the tier is reported again.
			helper.catched_num01 = helper.cath_num01;
			helper.catched_num02 = helper.cath_num02;
			helper.catched_num03 = helper.cath_num03;
			helper.catched_num04 = helper.cath_num04;
			Play ("wait 0.1", "click NextLevelButton");
		}
		Assert.Equal (2, log.ToString ().Split ("Social.ReportProgress").Length - 1);
	}

	[Fact]
	public void AdsAndAnalyticsFollowThePlay ()
	{
		Play ("wait 0.1");
		Assert.Equal (1, Logged ("AdMobAndroid.createBanner smartBanner TopCenter"));
		Assert.True (helper.IsBannerDestroyable);
		Play ("click GoButton", "click PauseButton", "click PlayButton", "click MenuButton");
		// PlayButton carries two messages, so one click shows both of its placements.
		foreach (string placement in new[] { "OpenLevelStartPanel", "OnPause", "OnMainPlayButton", "OnPlayPressed", "QuitToMainMenu" })
			Assert.Equal (1, Logged ("ChartboostAndroid.showInterstitial " + placement));
		foreach (string name in new[] { "OnPause", "OnMainPlayButton", "OnPlayPressed", "QuitToMainMenu" })
			Assert.Equal (1, Logged ("FlurryAndroid.logEvent " + name + " level=0"));
		Assert.Equal (1, Logged ("AdMobAndroid.hideBanner True"));
	}
}
