/*
 * Runs one night of a level's waves and its end-of-night screen. Awake resets time settings and
 * initializes the Night, and Start gathers scene objects, sends play analytics and pre-builds
 * pathfinding from the grid's end point. FixedUpdate advances the night, notices when the current
 * wave's monsters are all dead, schedules GoToNextWave three seconds later, and sets nightOver
 * once no wave remains. OnGUI reads the shared flags nextWave, smiling and nightOver to draw wave
 * messages, the first-wave countdown clock and, through EndOfNight, the star results panel, which
 * awards coins and sends results once. Update feeds monster progress to the FMOD music parameter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class NightManager : MonoBehaviour {
	/// <summary>
	/// Set true in FixedUpdate when the last wave's monsters are dead, or in GoToNextWave when
	/// Night.NextWave returns false. The end-screen buttons reset it before loading a scene. While
	/// it is true, FixedUpdate stops advancing the night and OnGUI shows the end panel.
	/// </summary>
	public bool nightOver { get; private set; }

	[HideInInspector]
	public float originalFixedDeltaTime = .02f;
	public bool originalCountDownMode = true;
	/// <summary>
	/// Applied to Time.timeScale in Awake. FixedUpdate overwrites it with the current
	/// Time.timeScale while the night runs.
	/// </summary>
	float originalTimeScale = 1.0f;

	/// <summary>
	/// Holds the first NightManager to Awake; a later one destroys its own GameObject. It is
	/// cleared in OnDestroy so a stale reference doesn't survive the scene.
	/// </summary>
	public static NightManager instance;

	/// <summary>
	/// Cleared when the night ends. EndOfNight returns right after sizing the skin until this is
	/// set elsewhere.
	/// </summary>
	public static bool showEndGUI = false;
	/// <summary>
	/// Time.time reference for the end panel's slide-in. The panel settles 1 s after it, and the
	/// three buttons settle at 1.2, 1.4 and 1.6 s.
	/// </summary>
	public static float endGUITime;

	public Night night;

	public Texture FBIcon;

	GameObject splytManager;
	FacebookManager facebookManager;

	[HideInInspector]
	public Texture starIcon;
	[HideInInspector]
	public Texture starBlankIcon;
	[HideInInspector]
	public int starScore;
	[HideInInspector]
	public bool hasClickedTower;
	[HideInInspector]
	public bool hasClickedFastForward;

	public GameObject[] firstWaveAnimations;
	/// <summary>
	/// Makes the first-wave animations play only once, on the first fixed step where the countdown
	/// has reached zero.
	/// </summary>
	bool doneFirstAnimations;
	public GameObject[] laterWaveAnimations;

	[HideInInspector]
	public GameObject countdownClock;
	[HideInInspector]
	public GameObject countdownClockMinuteHand;
	[HideInInspector]
	public GameObject countdownClockHourHand;

    public string roomName;

	FMOD_StudioEventEmitter fmodController;

	GUISkin skin;
	MonsterCounter monsterCounter;
	/// <summary>
	/// True from the moment the current wave's dead count reaches its total until GoToNextWave
	/// runs. It stops the wave change from being scheduled twice and drives the smile or "Wave
	/// Complete!" in OnGUI.
	/// </summary>
	bool nextWave;
	float startTime;

	Transform waveHand;
	/// <summary>
	/// Grows only while GoToNextWave is pending and is pushed to the FMOD "Anxiety" parameter.
	/// </summary>
	float fmodValue;

	GridManager gridManager;

	Animator caseyAnim;
	Animator caseyShadowAnim;
	Tutorial tutorial;
    private TowerUnlock towerUnlock;

	[HideInInspector]
	public bool firstTry;

	GearButton gearButton;
	public bool newStarsEarned;

	public Texture monsterCoin;
	/// <summary>
	/// Stars gained over the stored best for this level, computed once per night; the coin award is
	/// five per star.
	/// </summary>
	int newStars;
	/// <summary>
	/// Ensures the results event and the counter resets happen once, even though EndOfNight runs on
	/// every GUI pass.
	/// </summary>
	bool EventSent;
	/// <summary>
	/// Caps left at night end, captured before CapManager.caps is zeroed so the results event can
	/// report them.
	/// </summary>
	int CapsRemaining;

	bool smiling;

	/// <summary>
	/// Slot i holds the AudioSource of "clocksound"+i, or stays null when that object is absent.
	/// OnGUI indexes it by whole seconds remaining.
	/// </summary>
	AudioSource[] clockSounds = new AudioSource[6];
	/// <summary>
	/// X distance from the first start point to the first end point, set in Start. Update divides
	/// monster progress by it.
	/// </summary>
	float monsterDist = 10;

	// Use this for initialization
	void Awake () {
		if (instance == null)
			instance = this;
		if( instance != this )
			Destroy( gameObject );
		
		// Restores normal speed so time settings left by an earlier scene don't carry into this
		// night.
		Time.timeScale = originalTimeScale;
		Time.fixedDeltaTime = originalFixedDeltaTime;
		
		monsterCounter = FindObjectOfType<MonsterCounter>();
		
		night.Initialize();
		
		// The results event reports playtime as Time.time minus this value.
		startTime = Time.time;
	}

	// Initialize these things here instead of in Awake
	// so they are initialized after SplytManager (for the most part,
	// in case any of these things are dependant).
	void Start () {
		newStarsEarned = false;

        towerUnlock = FindObjectOfType<TowerUnlock>();        

		tutorial = FindObjectOfType<Tutorial>();

		// if SplytManager isn't in the scene for some reason, there could be a crash. So we check for it first
		if( SplytManager.instance != null ) {
			// Without this GameObject, facebookManager stays null, and the Facebook button only
			// logs a message.
			splytManager = SplytManager.instance.gameObject;

			// if splytManager is null, then Facebook things wont work
			if( splytManager != null ) {
				facebookManager = splytManager.GetComponent<FacebookManager>();
			}
		}
		// Read here for the Game:Play event. RecordFirstTry is called only later, in EndOfNight.
		firstTry = SplytManager.isFirstTry( Application.loadedLevelName );
		SplytManager.SendEvent(
			"Game:Play", new Dictionary<string, object>(){
				{ "Level Playing", Application.loadedLevelName },
				{ "Last Level Played", PlayerPrefs.HasKey("Last Level") ? PlayerPrefs.GetString("Last Level") : "none" }, 
				{ "First Time?", firstTry }
		});
		// Written after being read into the event, so the event reports the previously played
		// level.
		PlayerPrefs.SetString("Last Level", Application.loadedLevelName);

		//Keeps track of # of gameplay sessions
		if(!PlayerPrefs.HasKey("Nights Started")) {
			// The first night stores 1; later nights add one. For example, a stored 4 becomes 5,
			// and 5 is sent as Total Nights Started.
			PlayerPrefs.SetInt ("Nights Started", 1);
		} else {
			PlayerPrefs.SetInt ("Nights Started", PlayerPrefs.GetInt ("Nights Started") + 1);
		} 
		PlayerPrefs.Save ();
		Mixpanel.SendPeople(Mixpanel.DistinctID, new Dictionary<string, object>() {
			{ "Total Nights Started", PlayerPrefs.GetInt ("Nights Started") }
		});
		EventSent = false;
		CapsRemaining = 0;

		skin = FindObjectOfType<FontManager>().mainSkin;

		fmodController = GameObject.Find("Main Camera").GetComponent<FMOD_StudioEventEmitter>();

		gridManager = FindObjectOfType<GridManager>();
		// For example, start x 0 and end x 20 give 20.
		monsterDist = gridManager.endPoints[0].x - gridManager.startingPoints[0].x;

		// Looks up clocksound0 through clocksound5. Missing ones stay null and are null-checked
		// before playing.
		for (int i = 0; i < 6; i++) {
			GameObject go = GameObject.Find ("clocksound" + i);
			if(null != go)
				clockSounds[i] = go.GetComponent<AudioSource>();
		}
		
		countdownClock = GameObject.Find ("CountDownClock");
		countdownClockHourHand = GameObject.Find ("CountDownClockHourHand");
		countdownClockMinuteHand = GameObject.Find ("CountDownClockMinuteHand");
		
		// Hidden until OnGUI shows the clock during the first wave's countdown.
		countdownClock.SetActive(false);
		countdownClockHourHand.SetActive(false);
		countdownClockMinuteHand.SetActive(false);

		caseyAnim = GameObject.Find("Casey").GetComponent<Animator>();
		// Without a shadow, the shadow animator aliases the main one, so later SetBool calls still
		// have a target.
		if(GameObject.Find("CaseyShadow"))
			caseyShadowAnim = GameObject.Find("CaseyShadow").GetComponent<Animator>();
		else
			caseyShadowAnim = caseyAnim;

		// Build the grid before the first wave, so monsters can path through an already-build grid
		Vector3 end = gridManager.endPoints[0];
		// Rounds the end point to the nearest grid index and clamps it into the array. For
		// example, x 20.6 with an upper bound of 19 gives 19.
		int xPos = Mathf.Clamp(Mathf.RoundToInt(end.x), 0, Grid.points.GetUpperBound(0));
		int zPos = Mathf.Clamp(Mathf.RoundToInt(end.z), 0, Grid.points.GetUpperBound(1));
		Pathfinding.RecalculatePrevDict( Grid.points[xPos, zPos], false );
	}

	void Update() {
		// Below anxiety 10, the music's enemy parameter follows how far the furthest monster has
		// advanced in x; at 10 or above it is forced to 0.
		if(AnxietyCounter.instance.anxiety < 10) {
			// Negative infinity marks "no monsters found", since any real x exceeds it.
			float monsterProgress = float.NegativeInfinity;
			foreach(MonsterMovement monster in FindObjectsOfType<MonsterMovement>()) {
				if(monster.transform.position.x > monsterProgress)
					monsterProgress = monster.transform.position.x;
			}
			if(monsterProgress == float.NegativeInfinity)
				fmodController.getParameter("enemyPrescence").setValue(0);
			else {
				// Progress is normalized and clamped to 0..1, then squared and scaled to 0..9. For
				// example, start 0, distance 20 and furthest x 10 give 0.5, then 0.25, then 2.25.
				float parameterValue = Mathf.Clamp01((monsterProgress - gridManager.startingPoints[0].x) / monsterDist);
				fmodController.getParameter("enemyPrescence").setValue(Mathf.Pow(parameterValue, 2) * 9);
			}
		}
		else {
			fmodController.getParameter("enemyPrescence").setValue(0);
		}

		originalCountDownMode = true;
	}
	
	void FixedUpdate() {
		
		float totalMonsterCount = night.MonstersInCurrentWave();
		
		// Ends the night once no wave follows, the current wave's deaths have reached its count,
		// and the night hasn't already ended, so this block runs once.
		if(!night.HasNextWave() && monsterCounter.deadMonsters >= totalMonsterCount && !nightOver) {
			nightOver = true;

			if(LevelAchievementTracker.Instance != null)
				LevelAchievementTracker.Instance.LevelEndCheck();

			if(null != caseyAnim)
				caseyAnim.SetBool("Sunrise", true);			
			if(null != caseyShadowAnim)
				caseyShadowAnim.SetBool("Sunrise", true);
			if(null != fmodController) {
				fmodController.getParameter("Anxiety").setValue(10);
				fmodController.getParameter("Boss").setValue(0);
			}

			showEndGUI = false;
			// Forces time scale to 1, starts the UI zoom-out and removes any sell/upgrade popups.
			SeeyaNerds();
			
			GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
			
			GetComponent<AudioSource>().Play ();
			
			if(GameObject.Find("Music"))
				GameObject.Find("Music").GetComponent<AudioSource>().Stop();
			
			Time.timeScale = 1;
			
			// Must be read before the reset on the next line, or the results event would report
			// zero caps left.
			CapsRemaining = CapManager.caps;
			CapManager.caps = 0;

			Sunrise sunrise = FindObjectOfType<Sunrise>();
			if(sunrise)
				sunrise.Rise();
		}
		
		if(!nightOver) {
			// While TowerUnlock exists and is enabled, the night doesn't advance, and OnGUI draws
			// nothing.
			if ((!towerUnlock || !towerUnlock.enabled)) {
				if(!doneFirstAnimations && night.TimeUntilWaveStarts() <= 0) {
					foreach(GameObject go in firstWaveAnimations)
						go.GetComponent<Animation>().Play();
					
					doneFirstAnimations = true;
				}
				
				night.Update(Time.fixedDeltaTime);
				
				// Wave cleared: GoToNextWave runs 3 s later, and nextWave blocks rescheduling in
				// the meantime.
				if(!nextWave && monsterCounter.deadMonsters >= night.MonstersInCurrentWave()) {
					nextWave = true;
					
					Invoke("GoToNextWave", 3);
					
					// The later-wave animations play only when the night reports its vent open.
					if(night.VentOpen()) {
						foreach(GameObject go in laterWaveAnimations)
							go.GetComponent<Animation>().Play();
					}
				}
				
				originalTimeScale = Time.timeScale;
				originalFixedDeltaTime = Time.fixedDeltaTime;
			}
		}
		
		if(IsInvoking("GoToNextWave")) {
			// Time.deltaTime here equals the fixed step, so one 3 s wait adds 10 /
			// regularWaves.Length. For example, with 5 regular waves each wait adds 2, reaching 10
			// after all five.
			fmodValue += 10 * (Time.deltaTime / 3f) / night.regularWaves.Length;
			fmodController.getParameter("Anxiety").setValue(fmodValue);
		}
 	}

    private void OnGUI()
    {
        // Draws nothing while the tower unlock screen is active.
        if (towerUnlock && towerUnlock.enabled) return;

		GUI.skin = skin;
		
		GUIStyle style = new GUIStyle();
		style.font = GUI.skin.font;
		style.fontSize = 54;
		style.normal.textColor = Color.white;
		
		// The smile set for a perfect wave is cleared once the next wave has started.
		if(smiling && !nextWave) {
			smiling = false;
			caseyAnim.SetBool("Smile", false);
			caseyShadowAnim.SetBool("Smile", false);
		}

		// During the pause between waves, a perfect wave (anxiety 0) plays the PerfectWave effect
		// once and sets the smile; otherwise a label is shown.
		if(nextWave && !ControlPanelViewController.Paused) {
			if(AnxietyCounter.instance.anxiety == 0) {
				if(!smiling) {
					GameObject.Find("PerfectWave").GetComponent<Animation>().Play();
					GameObject.Find("PerfectWave").GetComponent<AudioSource>().volume = 0.4f * OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
					GameObject.Find("PerfectWave").GetComponent<AudioSource>().Play();
					smiling = true;
					caseyAnim.SetBool("Smile", true);
					if(null != caseyShadowAnim)
						caseyShadowAnim.SetBool("Smile", true);
				}
			} else {
				if(!ControlPanelViewController.Paused)
					GUI.Label(new Rect((Screen.width / 2) - 150, Screen.height * .46f, 100, 100), "Wave Complete!", style);
			}
		}
		else if(night.TimeUntilWaveStarts() > 0) {
			if (!ControlPanelViewController.Paused) {
				Rect secondRect = new Rect ((Screen.width / 2) - 120, Screen.height * .46f, 100, 100);
				string nextWave = "Next wave: ";
				nextWave += Mathf.CeilToInt (night.TimeUntilWaveStarts ());
				GUI.Label (secondRect, nextWave, style);

				// The countdown clock appears only before the first wave, and not while time is
				// stopped.
				if(night.currentWaveIndex == 0 && Time.timeScale != 0) {
					int countdownNum = Mathf.CeilToInt(night.TimeUntilWaveStarts());
					// In the last tenth of a second the hands are zeroed, the clock animation
					// plays and sound 0 is started.
					if(night.TimeUntilWaveStarts() < 0.1f) {
						countdownClockHourHand.transform.localEulerAngles = Vector3.zero;
						countdownClockMinuteHand.transform.localEulerAngles = Vector3.zero;
						countdownClock.GetComponent<Animation>().Play();
						if(null != clockSounds[0] && !clockSounds[0].GetComponent<AudioSource>().isPlaying ) {
							clockSounds[0].GetComponent<AudioSource>().volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
							clockSounds[0].GetComponent<AudioSource>().Play();
						}
					} else {
						countdownClock.gameObject.SetActive(true);
						countdownClockHourHand.gameObject.SetActive(true);
						countdownClockMinuteHand.gameObject.SetActive(true);
						
						// The minute hand angle is 205 - 45*(5-n) for n whole seconds left. For
						// example, n=5 gives 205, n=3 gives 115 and n=1 gives 25.
						countdownClockMinuteHand.transform.localEulerAngles = new Vector3(0,0,205 - (45*(5-countdownNum)));

						// Each second's sound starts only if it isn't already playing, since OnGUI
						// runs several times per frame.
						if(null != clockSounds[countdownNum] && !clockSounds[countdownNum].GetComponent<AudioSource>().isPlaying) {
							clockSounds[countdownNum].volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
							clockSounds[countdownNum].GetComponent<AudioSource>().Play();
						}
					}
				}
            } else {
				// The clock is hidden whenever the game is paused during the countdown.
				RemoveCountdownClock();
			}
		}
		else if(nightOver) {
			
			// EndOfNight runs on every GUI pass while the night is over; its once-only work is
			// guarded by flags.
			EndOfNight ();
			
			// Tutorial completion is recorded once, keyed on TutorialComplete being absent.
			if (Application.loadedLevelName == "BedroomTutorial" && !PlayerPrefs.HasKey("TutorialComplete")) {
				SplytManager.SendEvent ("Introduction Complete");
				//Track the first time a user completes the tutorial 
				PlayerPrefs.SetInt ("TutorialComplete", 1);
				if (PlayerPrefs.GetString("TutorialLastStep") != "Completed") {
					PlayerPrefs.SetString("TutorialLastStep", "Completed");
					Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
						{ "Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep")}
					});
				}
				PlayerPrefs.Save();
			}
		}
		else {
			// Once a wave is running, the clock is removed after a short delay; the IsInvoking
			// check stops repeated GUI passes from stacking invokes.
			if(!IsInvoking("RemoveCountdownClock"))
				Invoke("RemoveCountdownClock", 0.5f * Time.timeScale);
		}
	}
	
	/// <summary>
	/// Jumps to a wave. It clamps the index, rebuilds waves from regularWaves from that index on
	/// (leaving the final slot when a boss wave has a boss), counts earlier waves as killed, kills
	/// living monsters, and initializes the target wave. For example, with 5 waves including a boss
	/// and index 2, slots 2 and 3 are rebuilt and slot 4 is kept.
	/// </summary>
	public void SetWave(int index) {
		int realWave = Mathf.Clamp(index, 0, night.waves.Length);
		night.currentWaveIndex = realWave;
		int newIndex = night.waves.Length;
		if(night.bossWave != null && night.bossWave.boss != null)
			newIndex--;
		for(int i = realWave; i < newIndex; i++)
			night.waves[i] = new RegularWave(night.regularWaves[i]);

		int numMonstersKilled = 0;

		for(int i = 0; i < realWave; i++)
			numMonstersKilled += night.waves[i].TotalMonsters();
		MonsterCounter.instance.totalCount = numMonstersKilled;
		MonsterCounter.instance.deadMonsters = 0;
		// Every living monster takes damage large enough to remove it.
		foreach(MonsterHealth monster in FindObjectsOfType<MonsterHealth>()) {
			monster.DoDamage(1000000000);
		}

		// Set again after the kills, so the count is zero when the wave initializes.
		monsterCounter.deadMonsters = 0;
		
		night.waves[realWave].Initialize(realWave);
	}
	
	void RemoveCountdownClock() {
		countdownClock.SetActive(false);
		countdownClockHourHand.SetActive(false);
		countdownClockMinuteHand.SetActive(false);
	}
	
	/// <summary>
	/// Notifies the rewind power-up of the finished wave index before the nightOver check, so it
	/// hears about every scheduled wave change.
	/// </summary>
	void GoToNextWave() {
		if(PowerUpInventory.Instance != null) {
			if(PowerUpInventory.Instance.rewind != null) {
				PowerUpInventory.Instance.rewind.WaveBegan( night.currentWaveIndex );
			} else {
				Debug.LogWarning("PowerUpInventory.Instance.rewind is null");
			}
		} else {
			Debug.LogWarning("There is no PowerUpInventory in the scene.");
		}

		//prevents this function from running if night is over as the wave isn't even completed
		if(nightOver)
			return;
		
		// Tutorial hints appear after wave 0 if fast-forward was never clicked, and after wave 1
		// if no tower was tapped. TutorialLastStep advances only from the expected previous step,
		// so the steps stay in order.
		if (night.currentWaveIndex == 0 && hasClickedFastForward == false && tutorial != null && tutorial.tutorialMessages.Length > 0) {
			tutorial.highlighter.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(-3.1f,-3.3f);
			tutorial.Speak ("Psst! Did you see\nthe fast-forward\nbutton in the\nlower left corner?");
			if (PlayerPrefs.GetString("TutorialLastStep") == "Destroyed Enough Monsters to Buy") {
				PlayerPrefs.SetString ("TutorialLastStep", "Told about Fast Forward");
				Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
					{ "Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep")}
				});
				PlayerPrefs.Save();
			}
		}
		if (night.currentWaveIndex == 1 && hasClickedTower  == false && tutorial != null && tutorial.tutorialMessages.Length > 0) {
			tutorial.Speak ("Tap a toy to\nUpgrade\nor Sell it.");
			if (PlayerPrefs.GetString("TutorialLastStep") == "Told about Fast Forward") {
				PlayerPrefs.SetString ("TutorialLastStep", "Told about sell and upgrade");
				Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
					{ "Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep")}
				});
				PlayerPrefs.Save();
			}
		}
		
		// The counter is reset before moving on. A false return from NextWave means no wave
		// remains, which ends the night.
		monsterCounter.Reset();
		if (!night.NextWave())
			nightOver = true;
		
		
		// Clearing this lets FixedUpdate detect the next wave's completion.
		nextWave= false;
	}
	
	/// <summary>
	/// Raises the music's Boss parameter, then plays the living-room boss entrance if that object
	/// exists, else the kitchen door opening.
	/// </summary>
	public void OnBossWave() {
		if (fmodController != null)
			fmodController.getParameter("Boss").setValue(0.9f);

		GameObject bossTrigger = GameObject.Find("level_livingroom_main");
		if(null != bossTrigger) {
			// The entrance plays at normal speed, and any pending Sunrise flash is cancelled.
			Time.timeScale = 1;
			FindObjectOfType<Sunrise>().CancelInvoke("Flash");
			bossTrigger.GetComponent<Animation>().Play("WraithEnter");

			bossTrigger.GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
			bossTrigger.GetComponent<AudioSource>().Play();
		}
		else if(null != GameObject.Find("KitchenStructure")) {
			GameObject.Find("KitchenStructure").transform.FindChild("door").GetComponent<Animation>().Play("DoorOpen");
		}
	}
	/// <summary>
	/// Static entry point: it forces time scale to 1 and starts the coroutine by name on the
	/// singleton with the UI camera's transform.
	/// </summary>
	public static void SeeyaNerds() {
		Time.timeScale = 1;
		instance.StartCoroutine("SeeyaNerds", GameObject.Find("UI Camera").transform);
		if(GameObject.Find("Sell(Clone)"))
			Destroy(GameObject.Find("Sell(Clone)"));
		if(GameObject.Find("Upgrade(Clone)"))
			Destroy(GameObject.Find("Upgrade(Clone)"));
	}
	/// <summary>
	/// Grows the UI scale from 1 toward 2 by frame time, taking about one second. For example, at
	/// 60 fps each frame adds about 0.017.
	/// </summary>
	IEnumerator SeeyaNerds(Transform UI) {
		for(float i = 1; i < 2;) {
			UI.localScale = Vector3.one * i;
			yield return null;
			i += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Resizes the box font and padding from screen height on every call, before the showEndGUI
	/// check.
	/// </summary>
	void EndOfNight() {
		skin.box.padding.top = Mathf.RoundToInt(Screen.height * 0.05f);
		skin.box.fontSize = Mathf.RoundToInt(Screen.height * 0.1f);
		GUI.skin = skin;

		
		if(!showEndGUI)
			return;
		
		
		
		// Each offset is (delay - elapsed) clamped and squared. For example, 0.5 s after
		// endGUITime, time1 is 0.25, lifting the panel by a quarter of the screen height, and
		// time2 is 0.49, pushing Continue down.
		float time1 = Mathf.Pow(Mathf.Clamp01(1-(Time.time - endGUITime)), 2);
		float time2 = Mathf.Pow(Mathf.Clamp01(1.2f - (Time.time - endGUITime)), 2);
		float time3 = Mathf.Pow(Mathf.Clamp01(1.4f - (Time.time - endGUITime)), 2);
		float time4 = Mathf.Pow(Mathf.Clamp01(1.6f - (Time.time - endGUITime)), 2);
		
		// Star rating: anxiety 0 gives 3 stars, 1 to 5 gives 2, and 6 or more gives 1.
		int earnedStars = 3;
		int anxietyAmount = AnxietyCounter.instance.anxiety;
		if(anxietyAmount > 0)
			earnedStars = 2;
		if(anxietyAmount >= 6)
			earnedStars = 1;
		
		int starSize = Mathf.RoundToInt(Screen.height*0.2f);
		
		Rect potRect = new Rect(Screen.width * 0.18f, Screen.height*(0.15f-time1), Screen.width*0.64f, Screen.height*0.8f);
		Rect nightCompleteRect = new Rect(Screen.width * 0.09f, Screen.height*(0.10f-time1), Screen.width*0.64f, Screen.height*0.8f);
		Rect coinRect = new Rect(Screen.width * 0.22f, Screen.height*(0.10f-time1), Screen.width*0.64f, Screen.height*0.8f);
		
		GUI.Box(potRect, "Night complete!");
		GUI.BeginGroup(potRect);
		for (int i=0; i<=2; i++){
			// Star positions are relative to the group, centered on its width of 0.64 screen
			// widths. Offsets of -1.5, -0.5 and 0.5 star sizes place the three stars side by side
			// around 0.32 screen widths.
			Rect starRect = new Rect(Screen.width * 0.32f + (starSize * (-1.5f + i)), Screen.height * 0.12f, starSize, starSize);
			if(i < earnedStars) {
				GUI.Label(starRect, starIcon);
			}else{
				GUI.Label(starRect, starBlankIcon);
			}
		}
		GUI.EndGroup();
		GUI.Label (nightCompleteRect, monsterCoin);
		GUI.Label (coinRect, "Earned: " + newStars * 5);

		// Facebook post stars button
		float buttonDim = Screen.width * 0.09f;
		// Posts the star result when logged in to Facebook, otherwise starts a login.
		if(GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.1f, buttonDim, buttonDim), FBIcon)) {
			if(facebookManager == null) {
				Debug.Log("FaceBookManager is not attached to SplytManager");
			} else {
				if(FB.IsLoggedIn) {
					facebookManager.FBBeatLevelStarPost(roomName, earnedStars);
				} else {
					facebookManager.LoginFacebook();
				}
			}
		}

		// Only improvement over the stored best pays, once per night. For example, best 1 and
		// earned 3 give 2 new stars, credit 10 coins and store 3.
		if( PlayerPrefs.HasKey(Application.loadedLevelName+"stars") ) {
			if( !newStarsEarned){
				newStars = earnedStars - PlayerPrefs.GetInt(Application.loadedLevelName + "stars");
				if( newStars < 0 ) {
					newStars = 0;
				}
				PlayerPrefs.SetInt(Application.loadedLevelName+"stars", Mathf.Max(earnedStars, PlayerPrefs.GetInt(Application.loadedLevelName+"stars")));
				Unibiller.CreditBalance("Gold Coin", newStars * 5);
				newStarsEarned = true;
			}
		} else {
			if( !newStarsEarned ){
				// With no stored key, GetInt returns 0, so every earned star is new.
				newStars = earnedStars - PlayerPrefs.GetInt(Application.loadedLevelName + "stars");
				if( newStars < 0 ) {
					newStars = 0;
				}
				PlayerPrefs.SetInt(Application.loadedLevelName+"stars", earnedStars);
				Unibiller.CreditBalance("Gold Coin", newStars * 5);
				newStarsEarned = true;
			}
		}
		
		// The results event is sent once, after which the SplytManager session totals are zeroed
		// so the next night counts from zero.
		if(!EventSent) {
			Dictionary<string, object> eventData = new Dictionary<string, object>() {
				{ "Level Played", Application.loadedLevelName },
				{ "First Try", firstTry },
				{ "playtime", Time.time - startTime },
				{ "Result", "Win" },
				{ "Number of Stars: ", earnedStars },
				{ "Gold Coins Earned", newStars * 5 },
				{ "Total Caps Received", SplytManager.totalCapsUsed + CapsRemaining },
				{ "Caps Leftover", CapsRemaining },
				{ "Percent Completed", "100" },
				{ "Waves Completed", night.waves.Length + 1},
				{ "Total Towers Sold", SplytManager.totalTowersSold },
				{ "Total Towers Upgraded", SplytManager.totalTowersUpgraded },
				{ "Anxiety Reached: ", AnxietyCounter.instance.anxiety },
				{ "Total Towers Placed", SplytManager.totalTowersPlaced }
			};

			if(SplytManager.totalFlashlightsUsed > 0) {
				eventData.Add("Flashlights Used", SplytManager.totalFlashlightsUsed);
			}
			if(SplytManager.totalFreezeUsed > 0) {
				eventData.Add("Flash Freeze Used", SplytManager.totalFreezeUsed);
			}
			if(SplytManager.totalRewindsUsed > 0) {
				eventData.Add("Rewinds Used", SplytManager.totalRewindsUsed);
			}

			SplytManager.SendEvent("Game:Results", eventData);
			SplytManager.RecordFirstTry(Application.loadedLevelName);
			SplytManager.totalTowersPlaced = 0;
			SplytManager.totalTowersSold = 0;
			SplytManager.totalTowersUpgraded = 0;
			SplytManager.totalFlashlightsUsed = 0;
			SplytManager.totalFreezeUsed = 0;
			SplytManager.totalRewindsUsed = 0;
			SplytManager.totalCapsUsed = 0;
			Mixpanel.SendPeople(Mixpanel.DistinctID, new Dictionary<string, object>() {
				{ "Current Gold", Unibiller.GetCurrencyBalance("Gold Coin")}
			});
			EventSent = true;
		}
		
		// Once set, highestUnlock can only grow. It is recomputed on every GUI pass, then passed
		// to CalculateHighestLevel.
		if(PlayerPrefs.HasKey ("highestUnlock"))
		{
			PlayerPrefs.SetInt ("highestUnlock", Mathf.Max(PlayerPrefs.GetInt ("highestUnlock"),Application.loadedLevel - 2));
		}
		else
		{
			PlayerPrefs.SetInt ("highestUnlock",Application.loadedLevel - 2 - 1);
		}
		
		SplytManager.CalculateHighestLevel(PlayerPrefs.GetInt ("highestUnlock"));
		
		PlayerPrefs.SetInt ("LastPlayedLevel", Application.loadedLevel - 2);
		PlayerPrefs.Save ();

		// Continue button
		
		int originalButtonFontSize = skin.button.fontSize;
		// Only the Continue button is drawn 1.5 times larger; the size is restored right after it.
		skin.button.fontSize = Mathf.RoundToInt(originalButtonFontSize * 1.5f);
		// Continue restores time settings and clears nightOver. It loads scene 0 past the last
		// scene, goes through towerSelector with IntLevelWanted for scene index 8 or above, and
		// otherwise loads the next scene directly.
		if(GUI.Button(new Rect(Screen.width*0.2f, Screen.height*(0.55f+time2), Screen.width*0.6f, Screen.height * 0.2f),"Continue")) {
			PlayerPrefs.Save ();
			Time.timeScale = 1;
			Time.fixedDeltaTime = originalFixedDeltaTime;
			nightOver = false;
			int nextLevel = Application.loadedLevel + 1;
			if(nextLevel >= Application.levelCount) {
				Application.LoadLevel( 0 );
			} else if(nextLevel >= 8) {
				PlayerPrefs.SetString("CameFrom", "Other");
				PlayerPrefs.SetInt("IntLevelWanted", nextLevel);
				PlayerPrefs.Save ();
				Application.LoadLevel("towerSelector");
			} else {
				Application.LoadLevel(nextLevel);
			}
		}
		skin.button.fontSize = originalButtonFontSize;
		
		// Menu restores time settings and returns to scene 0.
		if(GUI.Button(new Rect(Screen.width*0.2f, Screen.height*(0.75f+time3), Screen.width*0.3f, Screen.height/6),"Menu")) {
			PlayerPrefs.Save ();
			Time.timeScale = 1;
			Time.fixedDeltaTime = originalFixedDeltaTime;
			nightOver = false;
			Application.LoadLevel(0);
		}
		
		// Replay reloads this scene, through towerSelector when its index is 8 or above.
		if(GUI.Button(new Rect(Screen.width*0.5f, Screen.height*(0.75f+time4), Screen.width*0.3f, Screen.height/6),"Replay")) {
			PlayerPrefs.Save ();
			Time.timeScale = 1;
			Time.fixedDeltaTime = originalFixedDeltaTime;
			nightOver = false;
			if(Application.loadedLevel >= 8) {
				PlayerPrefs.SetString("CameFrom", "Other");
				PlayerPrefs.SetInt("IntLevelWanted", Application.loadedLevel);
				PlayerPrefs.Save ();
				Application.LoadLevel("towerSelector");
			}
			else {
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	void OnDestroy() {
		if (instance == this)
			instance = null;
	}
}
