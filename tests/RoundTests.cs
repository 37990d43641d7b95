/*
 * Plays level 1 through its start panel, spawning, tapping, the level's end and running out of
 * time. Each test clicks GoButton half a second in, when the start panel is up, and then checks
 * labels, timer intervals, flea lists and log lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest {

	private float[] FireTimes ()
	{
		// The intervals of the four spawn timers, in the order of their numbers.
		return new[] { helper.fleaTimer01, helper.fleaTimer02, helper.fleaTimer03, helper.fleaTimer04 }
			.Select (timer => timer.GetComponent<TimerClass> ().FireTime).ToArray ();
	}

	[Fact]
	public void LevelStartPanelShowsTheGoalsAndTheLevelTime ()
	{
		Play ("wait 0.5");
		string[] labels = { "FleaCount001", "FleaCount002", "FleaCount003", "FleaCount004", "Minutes01", "Seconds01" };
		Assert.Equal (new[] { "8", "6", "4", "2", "01", "12" }, labels.Select (Label));
	}

	[Fact]
	public void GoButtonStartsTheTimerAndTheSpawnTimersAndSaves ()
	{
		// Go is clicked in the frame that ends at 0.6 s, and two more seconds show 00:00:02 on the
		// HUD clock.
		Play ("wait 0.5", "click GoButton", "wait 2");
		Assert.Null (GameObject.Find ("LevelStartPopup(Clone)"));
		Assert.Equal ("00:00:02", Label ("HudTimeLabel"));
		Assert.Equal (new[] { 3f, 5f, 7f, 9f }, FireTimes ());
		Assert.True (File.Exists (SaveFile));
	}

	[Fact]
	public void SpawnIntervalsStopAtTheirFloorsAndAtMost20FleasLive ()
	{
		// A high level, set before Go, puts all four intervals at their floors.
		helper.LevelNum = 80;
		Play ("wait 0.5", "click GoButton", "wait 20");
		Assert.Equal (new[] { 1f, 1.5f, 1.7f, 2f }, FireTimes ());
		Assert.Equal (20, helper.fleaList.Count);
	}

	[Fact]
	public void EachTimerSpawnsItsFleaTypeWithItsScore ()
	{
		// With intervals of 3, 5, 7 and 9 s counted from Go, 9.8 s later the first timer has fired
		// three times and each other timer once.
		Play ("wait 0.5", "click GoButton", "wait 9.8");
		fleaScript[] fleas = helper.fleaList.Select (flea => flea.GetComponent<fleaScript> ()).ToArray ();
		Assert.Equal (new[] { 3, 1, 1, 1 }, new[] { 1, 2, 3, 4 }.Select (type => fleas.Count (flea => flea.fleaType == type)));
		Assert.All (fleas, flea => Assert.Equal ("flea0" + flea.fleaType + "(Clone)", flea.gameObject.name));
		Assert.All (fleas, flea => Assert.Equal (50 * flea.fleaType, flea.fleaScore));
	}

	[Fact]
	public void TappingAFleaScoresAndCountsItAndPlaysAPuff ()
	{
		// At 3.5 s after Go, only the first timer's flea has spawned, worth 50.
		Play ("wait 0.5", "click GoButton", "wait 3.5", "tap flea01(Clone)");
		Assert.Empty (helper.fleaList);
		Assert.Equal ("50", Label ("HudScoreLabel"));
		Assert.Equal ("7", Label ("HudCached_num01"));
		Assert.Equal ("1", Label ("lmax_num01"));
		Assert.NotNull (GameObject.Find ("puff(Clone)"));
		Play ("wait 1");
		Assert.Null (GameObject.Find ("puff(Clone)"));
	}

	[Fact]
	public void EveryTapCountsOnceAndPlaysATouchEffect ()
	{
		// tap gives a mouse press, and touch gives a finger touch plus a mouse press; each must
		// count one hit and leave one effect.
		Play ("wait 0.5", "click GoButton", "tap", "touch");
		Assert.Equal (2, helper.allHitNumber);
		Assert.Equal (2, helper.HitparticleList.Count);
		Play ("wait 1");
		Assert.Empty (helper.HitparticleList);
		Assert.Null (GameObject.Find ("touch(Clone)"));
	}

	[Fact]
	public void HudShowsTheLevelTheTimeAndAMarkerOnceAGoalIsMet ()
	{
		Play ("wait 0.5", "click GoButton", "wait 4.5");
		// The second goal is set as met directly, and one frame later the HUD shows only the
		// pipa02 marker.
		helper.catched_num02 = 6;
		Play ("wait 0.1");
		Assert.Equal ("1", Label ("HudLevelLabel"));
		Assert.Equal ("00:00:05", Label ("HudTimeLabel"));
		Assert.Equal ("8", Label ("HudCached_num01"));
		Assert.Equal ("6", Label ("HudCached_num02"));
		Assert.Null (GameObject.Find ("pipa01"));
		Assert.NotNull (GameObject.Find ("pipa02"));
	}

	[Fact]
	public void ClearingTheGoalsEndsTheLevelWithAccuracyAndBonusAndNextOpensLevel2 ()
	{
		// Five misses come first, then the oldest flea is tapped frame by frame until the end
		// popup appears; 1000 rounds cap a level that never ends.
		Play ("wait 0.5", "click GoButton", "tap", "tap", "tap", "tap", "tap");
		for (int i = 0; i < 1000 && !GameObject.Find ("levelEndPopup(Clone)"); i++)
			Play (helper.fleaList.Count > 0 ? "tap " + helper.fleaList [0].name : "wait 0.1");
		int hits = helper.hitNumber;
		string[] labels = { "FleaCount01", "FleaCount02", "FleaCount03", "FleaCount04", "accuracy", "bonuspoint" };
		// Accuracy traced: 23 hits of 28 taps is 82.1 %, shown as 82.
		Assert.Equal (new[] { "10", "6", "4", "3", "82", "12,300" }, labels.Select (Label));
		Assert.Equal (new[] { hits, hits + 5 }, new[] { 10 + 6 + 4 + 3, helper.allHitNumber });
		Assert.Equal (1, Logged ("Social.ReportScore YOUR_LEADERBOARD_ID_ACCURACY 82"));
		Assert.Equal (1, Logged ("Social.ReportScore YOUR_LEADERBOARD_ID_TOP_SCORE " + helper.Score));
		int score = helper.Score;
		Play ("click NextLevelButton");
		// Next adds the 12,300 bonus to the score, and level 2 raises each goal by 3 and the time
		// from 1:12 to 1:24.
		Assert.Equal (score + 12300, helper.Score);
		labels = new[] { "FleaCount001", "FleaCount002", "FleaCount003", "FleaCount004", "Minutes01", "Seconds01", "HudLevelLabel" };
		Assert.Equal (new[] { "11", "9", "7", "5", "01", "24", "2" }, labels.Select (Label));
	}

	[Fact]
	public void RunningOutOfTimeShowsGameOverAndOkGoesToTheMainMenu ()
	{
		// The level lasts 72 s: at 71.8 s after Go it is still on, and at 72.2 s the game is over.
		Play ("wait 0.5", "click GoButton", "wait 71.8");
		Assert.Null (GameObject.Find ("GameOver(Clone)"));
		Play ("wait 0.4");
		Assert.NotNull (GameObject.Find ("GameOver(Clone)"));
		Assert.Empty (helper.fleaList);
		Assert.Equal (1, Logged ("ChartboostAndroid.showInterstitial OpenGameOverPanel"));
		Play ("click OkButton");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
