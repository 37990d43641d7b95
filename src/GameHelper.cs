/*
 * Runs one play session of a touch game in which fleas of four types spawn on timers and the
 * player taps them. Each level sets per-type catch targets and a time limit, and the level ends
 * either with the next-level panel once every target is met or with the game-over panel when time
 * runs out. Update drives the level timer, clears finished effects and checks goals and accuracy
 * achievements, while OnGUI refreshes the HUD labels. Button and input events arrive as messages
 * (OnStartGame, OnPause, OnFleaTouched, OnTimerFire and others) and change the shared counters.
 * Score, level and lifetime catch totals are saved to a small binary file and reloaded when the
 * session resumes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GameHelper : MonoBehaviour {
	
	/// <summary>
	/// Fleas currently on screen. AddFlea caps this at 20, OnFleaTouched removes a caught flea, and
	/// level end or game over destroys and clears them all.
	/// </summary>
	public List<GameObject> fleaList = new List<GameObject>();
	/// <summary>
	/// Puff effects spawned by each catch. RemoveParticle destroys an entry once its "puff"
	/// animation has stopped.
	/// </summary>
	public List<GameObject> particleList = new List<GameObject>();
	/// <summary>
	/// Entries are destroyed by RemoveHitParticle once their "touch" animation has stopped.
	/// </summary>
	public List<GameObject> HitparticleList = new List<GameObject>();

	/// <summary>
	/// Zero-based level index. The HUD shows LevelNum + 1, and it also drives the targets, time
	/// limit and spawn intervals.
	/// </summary>
	public int LevelNum = 0;

	public int Score = 0;
	
	public float timerTime = 0; // time started

	public float elapsedTime = 0; // time elapsed since started

	private bool bTimerStarted = false; // is the timer counting
	
	public bool bGameStarted = false;

	public bool bRewarded = false;
	
	/// <summary>
	/// Per-type catch targets for the current level, set in OpenLevelStartPanel as 8, 6, 4 and 2
	/// plus 3 per level.
	/// </summary>
	public int cath_num01 = 0;
	
	public int cath_num02 = 0;
	
	public int cath_num03 = 0;
	
	public int cath_num04 = 0;
	
	/// <summary>
	/// Level time limit in seconds. OpenLevelStartPanel overwrites this before any level starts, so
	/// the initial 15 is never used for play.
	/// </summary>
	public float levelPlayingTime = 15.0f;
	
	/// <summary>
	/// Per-type catches in the current level. OnNextLevel resets them, and CheckGoalfinish compares
	/// them with the cath_num targets.
	/// </summary>
	public int catched_num01 = 0;
	
	public int catched_num02 = 0;
	
	public int catched_num03 = 0;
	
	public int catched_num04 = 0;

	/// <summary>
	/// Not read or written by the methods in this class.
	/// </summary>
	public int acc = 0;

	public bool soundPlay = true;

	/// <summary>
	/// Successful flea taps this level. allHitNumber counts taps that hit nothing. Both feed the
	/// accuracy percentage and are reset in OnNextLevel.
	/// </summary>
	public int hitNumber = 0;

	public int allHitNumber = 0;


	/// <summary>
	/// Lifetime per-type catch totals. They are never reset here, are written by Save and restored
	/// by Load, and are shown in the lmax_num labels.
	/// </summary>
	public int maxnum01 = 0;
	
	public int maxnum02 = 0;
	
	public int maxnum03 = 0;
	
	public int maxnum04 = 0;


	public UILabel HudTimeLabel;
	
	public UILabel HudLevelLabel;
	
	public UILabel HudScoreLabel;

	public UILabel HudCached_num01;
	
	public UILabel HudCached_num02;
	
	public UILabel HudCached_num03;
	
	public UILabel HudCached_num04;

	public UILabel lmax_num01;
	
	public UILabel lmax_num02;
	
	public UILabel lmax_num03;
	
	public UILabel lmax_num04;

	public GameObject pipa01;

	public GameObject pipa02;

	public GameObject pipa03;

	public GameObject pipa04;

	/// <summary>
	/// Panels created from prefabs at run time. A non-null PausePanel is the paused state: it
	/// freezes the timer and makes touch and back handlers return early.
	/// </summary>
	private GameObject LevelStartPanel;

	private GameObject NextLevelPanel;

	private GameObject PausePanel;


	/// <summary>
	/// Spawn timers. OnStartGame sets their FireTime intervals and starts them, and level end and
	/// game over stop them.
	/// </summary>
	public GameObject fleaTimer01;
	
	public GameObject fleaTimer02;
	
	public GameObject fleaTimer03;
	
	public GameObject fleaTimer04;


	///////////////////////  MOBILE AD MANAGER /////////////////////////

	public bool bIntersitialEnabled = true;

	/// <summary>
	/// Marks which accuracy band has already been reported this level, so CheckPlacementAcc tries
	/// each band at most once. OnNextLevel clears them.
	/// </summary>
	public bool placement30percenacc = false;
	public bool placement40percenacc = false;
	public bool placement50percenacc = false;
	public bool placement60percenacc = false;
	public bool placement70percenacc = false;

	public AdMobAdPlacement placement = AdMobAdPlacement.TopCenter;

	public bool bAdmobCreated = false;

	public bool intersitialloaded = false;

	/// <summary>
	/// True only while a banner has been received, so RemoveBannerAd hides a banner only when one
	/// is known to exist.
	/// </summary>
	public bool IsBannerDestroyable = false;
	
	// Use this for initialization
	void Start () {
	
		// Subscribes to ad events before anything else. Load runs before OpenLevelStartPanel so
		// that a restored LevelNum determines the targets and time limit shown on the start panel.
		InitExternalPlugins();

		GameObject FleaHunterMain = GameObject.Find ("GameMain");

		if (FleaHunterMain && FleaHunterMain.GetComponent<GameMain>().bResumeGame)
			Load ();

		OpenLevelStartPanel ();

	}
	
	// Update is called once per frame
	void Update () {
	
		// The timer runs first, so a level whose time has just expired switches to game over in
		// the same frame, before any goal check.
		UpdateTimer();

		RemoveParticle ();

		RemoveHitParticle ();

		if (bGameStarted) {
			// CheckGoalfinish can open the next-level panel, which clears bGameStarted, so the
			// panel opens only once.
			CheckGoalfinish ();
			CheckPlacementAcc ();
		}	

		// The banner is created once per GameHelper instance, on the first frame.
		if (!bAdmobCreated) {		
			Debug.Log("OpenGoogleAd update function");
			createBanner();
			bAdmobCreated= true;
		}

	}
	
	void OnDestroy()
	{
		// Forces the flag true so RemoveBannerAd hides the banner even if no ad-received event was
		// seen.
		IsBannerDestroyable = true;
		RemoveBannerAd ();
	}

	/// <summary>
	/// Reports an accuracy achievement once hitNumber is above 10. Accuracy is hitNumber /
	/// allHitNumber * 100, truncated: for example, 12 hits and 25 other taps give 48, which falls
	/// in the 40–49 band. Bands are 30–39, 40–49, 50–59, 60–69 and 70 and up.
	/// </summary>
	void CheckPlacementAcc()
	{

		// bRewarded is set only by a successful report callback, and it stops all further checks
		// until OpenNextLevelPanel clears it.
		if (!bRewarded) {
			if (hitNumber > 10) {

				int placement = (int)(((float)hitNumber / allHitNumber) * 100);

				if (placement >= 30 && placement < 40 && !placement30percenacc) {

					GameObject FleaHunterMain = GameObject.Find ("GameMain");
					
					if (FleaHunterMain && FleaHunterMain.GetComponent<GameMain> ().googlePlayActivated) {
						Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_30", 100.0f, (bool success) => {
							if (!success) {
								Debug.Log ("Social.ReportProgress 40 failed");
							} 
							else
							{
								bRewarded = true;
							}
						});										                            		
					}

					// The band flag is set whether or not the report was sent or succeeded, so a
					// failed report is not retried within this level.
					placement30percenacc = true;

				} else if(placement >= 40 && placement < 50 && !placement40percenacc) {

					GameObject FleaHunterMain = GameObject.Find ("GameMain");
					
					if (FleaHunterMain && FleaHunterMain.GetComponent<GameMain> ().googlePlayActivated) {
						Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_40", 100.0f, (bool success) => {
							if (!success) {
								Debug.Log ("Social.ReportProgress 50 failed");
							} 
							else
							{
								bRewarded = true;
							}
						});										                            		
					}
					placement40percenacc = true;
				}
				else if(placement >= 50 && placement < 60 && !placement50percenacc) {
					
					GameObject FleaHunterMain = GameObject.Find ("GameMain");
					
					if (FleaHunterMain && FleaHunterMain.GetComponent<GameMain> ().googlePlayActivated) {
						Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_50", 100.0f, (bool success) => {
							if (!success) {
								Debug.Log ("Social.ReportProgress 60 failed");
							} 
							else
							{
								bRewarded = true;
							}
						});										                            		
					}
					placement50percenacc = true;
				}
				else if(placement >= 60 && placement < 70 && !placement60percenacc) {
					
					GameObject FleaHunterMain = GameObject.Find ("GameMain");
					
					if (FleaHunterMain && FleaHunterMain.GetComponent<GameMain> ().googlePlayActivated) {
						Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_60", 100.0f, (bool success) => {
							if (!success) {
								Debug.Log ("Social.ReportProgress 70 failed");
							} 
							else
							{
								bRewarded = true;
							}
						});										                            		
					}
					placement60percenacc = true;
				}
				else if(placement >= 70 && !placement70percenacc) {
					
					GameObject FleaHunterMain = GameObject.Find ("GameMain");
					
					if (FleaHunterMain && FleaHunterMain.GetComponent<GameMain> ().googlePlayActivated) {
						Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_70", 100.0f, (bool success) => {
							if (!success) {
								Debug.Log ("Social.ReportProgress 80 failed");
							} 
							else
							{
								bRewarded = true;
							}
						});										                            		
					}
					placement70percenacc= true;
				}
			}
		}



	}

	/// <summary>
	/// Flips soundPlay, then mutes the HUD camera's sound when soundPlay is off.
	/// </summary>
	void OnActivateSound()
	{
		if (soundPlay)
			soundPlay = false;
		else
			soundPlay = true;		
		
		// The mute is applied only if the HUD object, its "Camera" child and that child's
		// AudioSource all exist. Otherwise only the flag flips.
		GameObject hudObject = GameObject.Find ("HUD");
		if (hudObject) 
		{
			Transform hudCameraTrans = hudObject.transform.Find("Camera");
			if (hudCameraTrans)
			{
				AudioSource audioSource = hudCameraTrans.gameObject.GetComponent<AudioSource>();
				
				if (audioSource) 
				{
					audioSource.mute = !soundPlay;
				}			
				
			}		
			
		}	
	}

	/// <summary>
	/// Also reached from LateUpdate when Escape is pressed. It saves progress before loading the
	/// MainMenu scene, so the current score, level and totals survive.
	/// </summary>
	void QuitToMainMenu()
	{
		GameObject FleaHunterMain = GameObject.Find ("GameMain");
		
		if (FleaHunterMain) 
		{
			FleaHunterMain.GetComponent<GameMain>().bMainMenu = true;
			FleaHunterMain.GetComponent<GameMain>().ShowChartboosPlacement("QuitToMainMenu");

		}

		bIntersitialEnabled = true;
		Save ();
		Debug.Log ("OnQuit");
		Application.LoadLevel ("MainMenu");

		Dictionary<string, string> Params = new Dictionary<string, string>();
		Params.Add("level", LevelNum.ToString());		
		FlurryAndroid.logEvent("QuitToMainMenu", Params);			

	} 

	/// <summary>
	/// Only shows an ad placement and logs an analytics event. Starting play goes through
	/// OnStartGame.
	/// </summary>
	void OnPlayPressed()
	{

		GameObject FleaHunterMain = GameObject.Find ("GameMain");
		
		if (FleaHunterMain) 
		{
			FleaHunterMain.GetComponent<GameMain>().ShowChartboosPlacement("OnPlayPressed");
		}

		Debug.Log ("OnPlayPressed");

		Dictionary<string, string> Params = new Dictionary<string, string>();
		Params.Add("level", LevelNum.ToString());		
		FlurryAndroid.logEvent("OnPlayPressed", Params);			

	} 

	/// <summary>
	/// Resumes from pause when a pause panel is open. Without one, it only logs and shows the ad
	/// placement.
	/// </summary>
	void OnMainPlayButton()
	{


		Dictionary<string, string> Params = new Dictionary<string, string>();
		Params.Add("level", LevelNum.ToString());		
		FlurryAndroid.logEvent("OnMainPlayButton", Params);			

		GameObject FleaHunterMain = GameObject.Find ("GameMain");
		
		if (FleaHunterMain) 
		{
			FleaHunterMain.GetComponent<GameMain>().ShowChartboosPlacement("OnMainPlayButton");
		}

		bIntersitialEnabled = true;

		if (PausePanel) 
		{
			Object[] objs = GameObject.FindObjectsOfType (typeof(GameObject));
			
			foreach(GameObject go in objs)
			{
				if (go)
				{
					// Broadcast by name to every GameObject in the scene. Objects without an
					// OnResumeGame method are skipped rather than raising an error.
					go.SendMessage("OnResumeGame",SendMessageOptions.DontRequireReceiver);
				}				
				
			}
			
			
				Destroy(PausePanel);
				PausePanel = null;
				// Shifts the start time forward by the paused span, so UpdateTimer continues from
				// the same elapsed time. For example, if 20 s had elapsed, timerTime becomes now
				// minus 20.
				timerTime = Time.time - elapsedTime;
		}
		
		
	}

	/// <summary>
	/// Saves progress, then pauses once. A second call while the panel exists only saves and logs.
	/// </summary>
	void OnPause()
	{
		Dictionary<string, string> Params = new Dictionary<string, string>();
		Params.Add("level", LevelNum.ToString());		
		FlurryAndroid.logEvent("OnPause", Params);			

		GameObject FleaHunterMain = GameObject.Find ("GameMain");
		
		if (FleaHunterMain) 
		{
			FleaHunterMain.GetComponent<GameMain>().ShowChartboosPlacement("OnPause");
		}

		bIntersitialEnabled = true;


		Save ();

		if (!PausePanel) {

			Object[] objs = GameObject.FindObjectsOfType (typeof(GameObject));

			foreach(GameObject go in objs)
			{
				if (go)
				{
					go.SendMessage("OnPauseGame",SendMessageOptions.DontRequireReceiver);
				}		

			}

			// From now on, UpdateTimer stops advancing elapsedTime, because it checks PausePanel.
			PausePanel = Instantiate (Resources.Load ("prefabs/PausePanel")) as GameObject;

		} 


	}



	/// <summary>
	/// Elapsed time is measured from this moment. pauseTimer and activateTimer only toggle counting
	/// and do not move timerTime, so time passed while inactive still counts once counting resumes.
	/// </summary>
	public void startTimer() 
	{
		timerTime = Time.time;
		elapsedTime = 0.0f;
		bTimerStarted = true;
	}

	public void pauseTimer() 
	{
		bTimerStarted = false;
	}
	
	public void activateTimer() {
		bTimerStarted = true;
	}	

	/// <summary>
	/// Skipped entirely while paused. When elapsed time reaches the level limit during play, it
	/// stops the timer, ends the round and opens the game-over panel, exactly once because
	/// bGameStarted is cleared.
	/// </summary>
	void UpdateTimer()
	{
		if (!PausePanel) {
			if (bTimerStarted) {
				elapsedTime = Time.time - timerTime;
			}
		
			if(bGameStarted && elapsedTime >= levelPlayingTime)
			{
				elapsedTime =0.0f;
				bTimerStarted = false;
				bGameStarted = false;
				OpenGameOverPanel();
			}
		}
	}

	/// <summary>
	/// The level is complete when every type's catch count meets its target. Any excess catches
	/// also count as met.
	/// </summary>
	void CheckGoalfinish()
	{

		if ( (catched_num01 >= cath_num01) && (catched_num02 >= cath_num02) && (catched_num03 >= cath_num03) && (catched_num04 >= cath_num04) ) {
			OpenNextLevelPanel();		
		}

	}

	/// <summary>
	/// Ignored while paused. A caught flea adds its fleaScore, spawns a puff effect and increments
	/// its type's level and lifetime counters.
	/// </summary>
	void OnFleaTouched(GameObject flea)
	{

		if (PausePanel)
			return;

		if (flea) {

			GameObject ObjParticle =  Instantiate(Resources.Load("prefabs/puff" ),flea.transform.position, Quaternion.identity) as GameObject;

			Score += flea.GetComponent<fleaScript>().fleaScore;	
			
			fleaList.Remove(flea);
			// Unity defers Destroy until the end of the frame, so the fleaScript reads below still
			// find the component.
			Destroy (flea);

			particleList.Add(ObjParticle);

			hitNumber++;

			if (flea.GetComponent<fleaScript>().fleaType == 1) {				
				catched_num01++;				
				maxnum01++;

			}

			if (flea.GetComponent<fleaScript>().fleaType ==2) {
				catched_num02++;
				maxnum02++;
			}
			
			if (flea.GetComponent<fleaScript>().fleaType ==3) {
				catched_num03++;
				maxnum03++;
			}
			
			if (flea.GetComponent<fleaScript>().fleaType ==4) {
				catched_num04++;
				maxnum04++;
			}
		}

	}

	/// <summary>
	/// Taps that hit nothing raise allHitNumber, which lowers the accuracy percentage. The touch
	/// overload below does the same thing.
	/// </summary>
	void OnFingerNoHit(Vector2 pos)
	{

		if (PausePanel)
			return;

		allHitNumber++;
		
	}
	
	void OnFingerNoHitTouch(Touch evt)
	{
		
		if (PausePanel)
			return;
		
		allHitNumber++;
		
	}



	/// <summary>
	/// Destroys at most one finished puff per frame and returns at once, because removing from the
	/// list shifts the indices of the loop. Remaining finished puffs are handled on later frames.
	/// </summary>
	void RemoveParticle()
	{

		for (int i= 0; i<particleList.Count; i++) {


			GameObject particle = particleList[i];

			if(particle)
			{
				tk2dAnimatedSprite fleaSprite = particle.gameObject.GetComponent<tk2dAnimatedSprite>();
				if(fleaSprite)
				{
					if(!fleaSprite.IsPlaying("puff"))
					{
						particleList.Remove(particle);
						Destroy (particle);

						return;
					}			
				}

			}

		}

	}


	void RemoveHitParticle()
	{
		
		for (int i= 0; i<HitparticleList.Count; i++) {
			
			
			GameObject particle = HitparticleList[i];
			
			if(particle)
			{
				tk2dAnimatedSprite fleaSprite = particle.gameObject.GetComponent<tk2dAnimatedSprite>();
				if(fleaSprite)
				{
					if(!fleaSprite.IsPlaying("touch"))
					{
						HitparticleList.Remove(particle);
						Destroy (particle);
						
						return;
					}			
				}
				
			}
			
		}
		
	}

	/// <summary>
	/// Starts the level clock and spawning. Each type's spawn interval drops by 0.1 s per level
	/// down to a floor.
	/// </summary>
	void OnStartGame()
	{
		bGameStarted = true;
		startTimer ();

		if (LevelStartPanel) {
			Destroy(LevelStartPanel);			
		}

		// For example, at level 5 the intervals are 2.5, 4.5, 6.5 and 8.5 s. At level 25 the first
		// would be 0.5 and is clamped to 1.0, while the others are 2.5, 4.5 and 6.5.
		float spawningTimer1Value = 3 - (LevelNum/10f);
		float spawningTimer2Value = 5 - (LevelNum/10f);
		float spawningTimer3Value = 7 - (LevelNum/10f);
		float spawningTimer4Value = 9 - (LevelNum/10f);

		if (spawningTimer1Value < 1)	spawningTimer1Value = 1.0f;
		if (spawningTimer2Value < 1.5f)	spawningTimer2Value = 1.5f;
		if (spawningTimer3Value < 1.7f)	spawningTimer3Value = 1.7f;
		if (spawningTimer4Value < 2.0f)	spawningTimer4Value = 2.0f;
		fleaTimer01.GetComponent<TimerClass>().FireTime = spawningTimer1Value;
		fleaTimer02.GetComponent<TimerClass>().FireTime = spawningTimer2Value;
		fleaTimer03.GetComponent<TimerClass>().FireTime = spawningTimer3Value;
		fleaTimer04.GetComponent<TimerClass>().FireTime = spawningTimer4Value;

		fleaTimer01.GetComponent<TimerClass>().startTimer();
		fleaTimer02.GetComponent<TimerClass>().startTimer();
		fleaTimer03.GetComponent<TimerClass>().startTimer();
		fleaTimer04.GetComponent<TimerClass>().startTimer();


		Save ();
	}	
			
	/// <summary>
	/// The timer's ID is passed straight through as the flea type, so only IDs 1 to 4 spawn a flea.
	/// Fires after the round has ended are ignored.
	/// </summary>
	void OnTimerFire(int TimerID)
	{

		if(bGameStarted)
			AddFlea (TimerID);

	}
		
	/// <summary>
	/// Does nothing while the pause panel is open, and otherwise loads the MainMenu scene without
	/// saving.
	/// </summary>
	void OnBackToMainMenu()
	{	
		if (PausePanel)
			return;

		Debug.Log ("OnBackToMainMenu");

		Application.LoadLevel ("MainMenu");
		
	}	
	
	/// <summary>
	/// Adds the accuracy bonus (accuracy percent × 150, the same figure shown on the level-end
	/// panel) before the hit counters are reset, then advances the level and resets the per-level
	/// state.
	/// </summary>
	void OnNextLevel()
	{

		int placement = (int)(((float)hitNumber / allHitNumber) * 100);	
		Score += placement * 150;

		LevelNum++;

		if (NextLevelPanel) {
			Destroy(NextLevelPanel);			
		}

		catched_num01 = 0;		
		catched_num02 = 0;	
		catched_num03 = 0;		
		catched_num04 = 0;	
		allHitNumber = 0;
		hitNumber = 0;
		placement = 0;

		placement30percenacc = false;
		placement40percenacc = false;
		placement50percenacc = false;
		placement60percenacc = false;
		placement70percenacc = false;
		
		OpenLevelStartPanel ();
	}
	
	
	/// <summary>
	/// Ends the round: it stops spawning, removes all fleas and fills the level-end panel.
	/// GameObject.Find locates the labels inside the newly instantiated prefab by name.
	/// </summary>
	void OpenNextLevelPanel()
	{
		bGameStarted = false;	
		fleaTimer01.GetComponent<TimerClass>().StopTimer();
		fleaTimer02.GetComponent<TimerClass>().StopTimer();
		fleaTimer03.GetComponent<TimerClass>().StopTimer();
		fleaTimer04.GetComponent<TimerClass>().StopTimer();
		
		int count = fleaList.Count;	
		
		for (int i=0;i < count; i++) {
			GameObject enemy = fleaList [i];

			Destroy(enemy);
		}
		
		int remove = Mathf.Max (0, fleaList.Count);
		fleaList.RemoveRange(0, remove);


		NextLevelPanel = Instantiate (Resources.Load ("prefabs/levelEndPopup")) as GameObject;

		
		if (NextLevelPanel) {

			GameObject NextLevelButton =  GameObject.Find ("NextLevelButton");
			
			if (NextLevelButton)
			{
				UIButtonMessage btnMessage = NextLevelButton.GetComponent<UIButtonMessage>();
				// Routes the button's message to this object, so the press reaches OnNextLevel or
				// another handler here.
				btnMessage.target = gameObject;
			}
			
			GameObject CountFlea01 =  GameObject.Find ("FleaCount01");		
			
			if (CountFlea01) {
				
				UILabel labelComponent = CountFlea01.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , catched_num01);
			}

			GameObject CountFlea02 =  GameObject.Find ("FleaCount02");		
			
			if (CountFlea02) {
				
				UILabel labelComponent = CountFlea02.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , catched_num02);			
			}

			GameObject CountFlea03 =  GameObject.Find ("FleaCount03");		
			
			if (CountFlea03) {
				
				UILabel labelComponent = CountFlea03.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , catched_num03);			
			}

			GameObject CountFlea04 =  GameObject.Find ("FleaCount04");		
			
			if (CountFlea04) {
				
				UILabel labelComponent = CountFlea04.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , catched_num04);			
			}


		
			// Seconds are rounded up for display. For example, 83.4 s gives totalSeconds 84, so
			// minutes are 1 and seconds 24, and the milliseconds part is 83400 % 1000 = 400.
			int totalSeconds = Mathf.CeilToInt(elapsedTime);
			
			      
			int milisec = (int)(elapsedTime * 1000) % 1000;
			int seconds = totalSeconds % 60;
			int minutes = (totalSeconds / 60) % 60; 
			
			GameObject miliseconds =  GameObject.Find ("milisec");		
			
			if (miliseconds) {
				
				UILabel labelComponent = miliseconds.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0:00}" , milisec);
			}
			
			GameObject minute =  GameObject.Find ("Minutes");
			
			if (minute) {
				
				UILabel labelComponent = minute.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0:00}" , minutes);
			}
			
			GameObject second =  GameObject.Find ("Seconds");
			
			if (second) {
				
				UILabel labelComponent = second.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0:00}" , seconds);
			}

			int placementP = (int)(((float)hitNumber / allHitNumber) * 100);			

			GameObject Acc =  GameObject.Find ("accuracy");
			
			if (Acc) {
				
				UILabel labelComponent = Acc.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0:00}" ,placementP);
			}
			
			GameObject BonusPoint =  GameObject.Find ("bonuspoint");		
			
			
			if (BonusPoint) {
				
				UILabel labelComponent = BonusPoint.GetComponent<UILabel>();				
				// The bonus is shown here but added to Score only in OnNextLevel, so the top-score
				// leaderboard below receives the score without this level's bonus.
				labelComponent.text = string.Format("{0:N0}" , (placementP * 150));
			}	

			GameObject FleaHunterMain = GameObject.Find ("GameMain");
			
			if (FleaHunterMain && FleaHunterMain.GetComponent<GameMain> ().googlePlayActivated) {
				
					Social.ReportScore (placementP, "YOUR_LEADERBOARD_ID_ACCURACY", (bool success) => {
							if (success) {
								Debug.Log ("Social.ReportScore accoracy succes");									
							} else {
								Debug.Log ("Social.ReportScore accoracy failed");
							}
					});

					Social.ReportScore (Score, "YOUR_LEADERBOARD_ID_TOP_SCORE", (bool success) => {
						if (success) {
							Debug.Log ("Social.ReportScore succes");
						} else {
							Debug.Log ("Social.ReportScore failed");
						}
					});
				
			}


			// Re-enables accuracy achievement checks for the next level.
			bRewarded = false;

		}
		
	}
	
	/// <summary>
	/// Runs when time runs out. It stops spawning, destroys every flea and shows the game-over
	/// prefab, whose OkButton is routed to this object.
	/// </summary>
	void OpenGameOverPanel()
	{

		GameObject FleaHunterMain = GameObject.Find ("GameMain");
		if (FleaHunterMain) 
		{
			FleaHunterMain.GetComponent<GameMain>().ShowChartboosPlacement("OpenGameOverPanel");
			bIntersitialEnabled = true;
		}



		fleaTimer01.GetComponent<TimerClass>().StopTimer();
		fleaTimer02.GetComponent<TimerClass>().StopTimer();
		fleaTimer03.GetComponent<TimerClass>().StopTimer();
		fleaTimer04.GetComponent<TimerClass>().StopTimer();
		

		
		int count = fleaList.Count;
		
		for (int i=0; i<count; i++) {
			GameObject enemy = fleaList [i];
						
			Destroy(enemy);
		}
		
		int remove = Mathf.Max (0, fleaList.Count);
		fleaList.RemoveRange(0, remove);

		Instantiate (Resources.Load ("prefabs/GameOver"));

		GameObject OkButton =  GameObject.Find ("OkButton");
		
		if (OkButton)
		{
			UIButtonMessage btnMessage = OkButton.GetComponent<UIButtonMessage>();
			btnMessage.target = gameObject;
		}

	}		
	
	/// <summary>
	/// Creates the start popup and derives the level's limits. The time limit is 72 s plus 12 s per
	/// level. For example, at level 2 the limit is 96 s, shown as 01:36, and the targets are 14,
	/// 12, 10 and 8.
	/// </summary>
	void OpenLevelStartPanel()
	{
		GameObject FleaHunterMain = GameObject.Find ("GameMain");
		if (FleaHunterMain) 
		{
			FleaHunterMain.GetComponent<GameMain>().ShowChartboosPlacement("OpenLevelStartPanel");
			bIntersitialEnabled = true;
		}


		LevelStartPanel = Instantiate (Resources.Load ("prefabs/LevelStartPopup")) as GameObject;

		levelPlayingTime = (7200f + (1200f*LevelNum))/100f;	
		cath_num01 = 8 + (3 * LevelNum);		
		cath_num02 = 6 + (3 * LevelNum);		
		cath_num03 = 4 + (3 * LevelNum);		
		cath_num04 = 2 + (3 * LevelNum);		

		if (LevelStartPanel) {

			// Routes the Go button's message to this object.
			GameObject GoButton =  GameObject.Find ("GoButton");

			if (GoButton)
			{
				UIButtonMessage btnMessage = GoButton.GetComponent<UIButtonMessage>();
				btnMessage.target = gameObject;
			}

			GameObject CountFlea01 =  GameObject.Find ("FleaCount001");		
			
			if (CountFlea01) {
								
				UILabel labelComponent = CountFlea01.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , cath_num01);
			}
			
			GameObject CountFlea02 =  GameObject.Find ("FleaCount002");		
			
			if (CountFlea02) {
				
				UILabel labelComponent = CountFlea02.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , cath_num02);		
			}
			
			GameObject CountFlea03 =  GameObject.Find ("FleaCount003");		
			
			if (CountFlea03) {
				
				UILabel labelComponent = CountFlea03.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , cath_num03);		
			}			
			
			GameObject CountFlea04 =  GameObject.Find ("FleaCount004");		
			
			if (CountFlea04) {
				
				UILabel labelComponent = CountFlea04.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0}" , cath_num04);			
			}							
			
			int totalSeconds = Mathf.CeilToInt(levelPlayingTime);
			
			
			
			int seconds = totalSeconds % 60;
			int minutes = (totalSeconds / 60) % 60; 

			GameObject minute =  GameObject.Find ("Minutes01");
			
			if (minute) {
				
				UILabel labelComponent = minute.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0:00}" , minutes);			
			}
			
			GameObject second =  GameObject.Find ("Seconds01");
			
			if (second) {
				
				UILabel labelComponent = second.GetComponent<UILabel>();				
				labelComponent.text = string.Format("{0:00}" , seconds);			
			}

		}

	}

	/// <summary>
	/// Spawns one flea of types 1 to 4 at a random spot on the y = 0 plane, with x in [-0.7, 0.7]
	/// and z in [-0.6, 0.4]. Scores are 50, 100, 150 and 200. Nothing spawns when the round is not
	/// running, when 20 fleas are already present, or for any other type.
	/// </summary>
	public void AddFlea(int fleaType)
	{
		if (!bGameStarted)
			return;

		if (fleaList.Count < 20) {

			if (fleaType == 1)
			{
				GameObject newFlea = Instantiate(Resources.Load("prefabs/flea01")) as GameObject;
				
				if (newFlea) {
					float xPos = Random.Range (-0.7f, 0.7f);
					float yPos = Random.Range (-0.6f, 0.4f);
					float floorZ = 0.0f;
					
					newFlea.transform.position = new Vector3(xPos, floorZ, yPos);
					newFlea.GetComponent<fleaScript>().fleaType = fleaType;
					newFlea.GetComponent<fleaScript>().fleaScore = 50;
					// Target points the flea back at this object.
					newFlea.GetComponent<fleaScript>().Target = gameObject;
					
					fleaList.Add (newFlea);
				}
			}
			
			if (fleaType == 2)
			{
				GameObject newFlea = Instantiate(Resources.Load("prefabs/flea02")) as GameObject;
				
				if (newFlea) {
					float xPos = Random.Range (-0.7f, 0.7f);
					float yPos = Random.Range (-0.6f, 0.4f);
					float floorZ = 0.0f;
					
					newFlea.transform.position = new Vector3(xPos, floorZ, yPos);
					newFlea.GetComponent<fleaScript>().fleaType = fleaType;
					newFlea.GetComponent<fleaScript>().fleaScore = 100;
					newFlea.GetComponent<fleaScript>().Target = gameObject;
					
					fleaList.Add (newFlea);
				}
			}
			
			if (fleaType == 3)
			{
				GameObject newFlea = Instantiate(Resources.Load("prefabs/flea03")) as GameObject;
				
				if (newFlea) {
					float xPos = Random.Range (-0.7f, 0.7f);
					float yPos = Random.Range (-0.6f, 0.4f);
					float floorZ = 0.0f;
					
					newFlea.transform.position = new Vector3(xPos, floorZ, yPos);
					newFlea.GetComponent<fleaScript>().fleaType = fleaType;
					newFlea.GetComponent<fleaScript>().fleaScore = 150;
					newFlea.GetComponent<fleaScript>().Target = gameObject;
					
					fleaList.Add (newFlea);
				}
			}
			
			if (fleaType == 4)
			{
				GameObject newFlea = Instantiate(Resources.Load("prefabs/flea04")) as GameObject;
				
				if (newFlea) {
					float xPos = Random.Range (-0.7f, 0.7f);
					float yPos = Random.Range (-0.6f, 0.4f);
					float floorZ = 0.0f;
					
					newFlea.transform.position = new Vector3(xPos, floorZ, yPos);
					newFlea.GetComponent<fleaScript>().fleaType = fleaType;
					newFlea.GetComponent<fleaScript>().fleaScore = 200;
					newFlea.GetComponent<fleaScript>().Target = gameObject;
					
					fleaList.Add (newFlea);
				}
			}
		}
	}
	
	// Update HUD
	void OnGUI () 
	{

		// OnGUI can run several times per frame, so these label updates may repeat within a frame.
		UpdateHud();
		
		if(bGameStarted)
			UpdateHudTimer();
		
	}
	
	/// <summary>
	/// Formats the ceiling of the elapsed seconds for the HUD. For example, 75.2 s becomes 76,
	/// which shows as 01 minutes and 16 seconds.
	/// </summary>
	void UpdateHudTimer()
	{
		int totalSeconds = Mathf.CeilToInt(elapsedTime);
		int seconds = totalSeconds % 60;
		int minutes = (totalSeconds / 60) % 60; 
		int hours = (totalSeconds / 60 / 24) % 60;
		
		string timeText = string.Format("{0:00}:{1:00}:{2:00}",hours,minutes, seconds);

		if (HudTimeLabel) {
			HudTimeLabel.text = timeText;
		}
					
	}
	
	/// <summary>
	/// While a type's target is unmet, its label shows how many remain and its pipa marker is
	/// hidden. Once the target is met, the label shows the full target and the marker is shown.
	/// </summary>
	void UpdateHud()
	{

		HudLevelLabel.text = string.Format("{0}" ,LevelNum + 1 );
		HudScoreLabel.text = string.Format("{0:N0}" ,Score );
		
		if(catched_num01 < cath_num01){
			HudCached_num01.text = string.Format("{0}" , cath_num01 - catched_num01);
			pipa01.SetActive(false);
		}
		else{
			HudCached_num01.text = string.Format("{0}" , cath_num01);
			pipa01.SetActive(true);
		}

		
		if(catched_num02 < cath_num02){
			HudCached_num02.text = string.Format("{0}" , cath_num02 - catched_num02);
			pipa02.SetActive(false);
		}
		else{
			HudCached_num02.text = string.Format("{0}" , cath_num02);
			pipa02.SetActive(true);
		}
		
		
		if(catched_num03 < cath_num03){
			HudCached_num03.text = string.Format("{0}" , cath_num03 - catched_num03);
			pipa03.SetActive(false);
		}
		else{
			HudCached_num03.text = string.Format("{0}" , cath_num03);
			pipa03.SetActive(true);
		}
		
		
		if(catched_num04 < cath_num04){
			HudCached_num04.text = string.Format("{0}" , cath_num04 - catched_num04);
			pipa04.SetActive(false);
		}
		else{
			HudCached_num04.text = string.Format("{0}" , cath_num04);
			pipa04.SetActive(true);
		}
		
		
		lmax_num01.text = string.Format("{0}" ,maxnum01);
		lmax_num02.text = string.Format("{0}" ,maxnum02);
		lmax_num03.text = string.Format("{0}" ,maxnum03);
		lmax_num04.text = string.Format("{0}" ,maxnum04);
		
		
	}
	
	/// <summary>
	/// Escape, which is the Android back button, hides the banner and quits to the main menu with a
	/// save.
	/// </summary>
	void LateUpdate() 
	{
		
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			RemoveBannerAd();

			QuitToMainMenu ();
		}

	}

	void InitExternalPlugins()
	{
		AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
		AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
	}

	/// <summary>
	/// The save file path is iFlea.dat in Unity's persistent data folder, with forward slashes. A
	/// failure to create the folder is only logged, and the path is still returned.
	/// </summary>
	private static FileInfo GetPlayerDataFileInfo()
	{
		string dataDirPath =  Application.persistentDataPath;
		try
		{
			DirectoryInfo info = new DirectoryInfo(dataDirPath);
			if (!info.Exists)
			{
				info.Create();
			}
		}
		catch (System.Exception exception)
		{
			UnityEngine.Debug.Log("PlayerInfoStruct" + exception.Message);
		}
		string filename = Path.Combine(dataDirPath , "iFlea.dat");
		filename = filename.Replace("\\" ,"/");
		FileInfo file = new FileInfo(filename);
		return file;
	}
	/// <summary>
	/// Rewrites the file from scratch: a version string, then Score, LevelNum and the four lifetime
	/// totals as 32-bit ints. Load must read the fields in exactly this order. Any IO error is
	/// logged and swallowed.
	/// </summary>
	private void Save()
	{
		try
		{
			FileInfo file = GetPlayerDataFileInfo();
			if (file.Exists)
			{
				file.Delete();
			}
			using (BinaryWriter writer = new BinaryWriter(file.OpenWrite()))
			{
				string version = "version 1.0";
				writer.Write(version);
				
				writer.Write(Score);	
				writer.Write(LevelNum);

				writer.Write(maxnum01);				
				writer.Write(maxnum02);				
				writer.Write(maxnum03);				
				writer.Write(maxnum04);				

				writer.Flush();
				writer.Close();
			
			}
			
		}
		catch (System.Exception exception)
		{
			UnityEngine.Debug.Log("Save Error:" + exception.Message);
		}		
	}
	
	/// <summary>
	/// Restores the saved fields only when the file exists and its version string matches, so a
	/// different version leaves the current values unchanged. Read errors are logged, and the
	/// fields read before the error keep their new values.
	/// </summary>
	public void Load()
	{
		try
		{
			FileInfo file = GetPlayerDataFileInfo();
			if (file.Exists)
			{
				using (BinaryReader reader = new BinaryReader(file.OpenRead()))
				{
					string version = reader.ReadString();
					if (version == "version 1.0") 
					{						
						Score = reader.ReadInt32();
						LevelNum = reader.ReadInt32();

						maxnum01 = reader.ReadInt32();					
						maxnum02 = reader.ReadInt32();					
						maxnum03 = reader.ReadInt32();					
						maxnum04 = reader.ReadInt32();					
					}
					reader.Close();
				}
			}
			
			
		}
		catch (System.Exception exception)
		{
			UnityEngine.Debug.Log("Load Error:" + exception.Message);
		}
		
		
	}

	private void createBanner()
	{
		AdMobAndroid.createBanner (AdMobAndroidAd.smartBanner, placement);
	}

	private void failedToReceiveAdEvent( string error )
	{
		IsBannerDestroyable = false;
	}
	
	private void receivedAdEvent()
	{
		IsBannerDestroyable = true;
	}

	/// <summary>
	/// Hides the banner only after a received-ad event, then clears the flag so a second call does
	/// nothing.
	/// </summary>
	public void RemoveBannerAd()
	{
	
		if (IsBannerDestroyable)
			AdMobAndroid.hideBanner(true);
		
		IsBannerDestroyable = false;
	}

}
