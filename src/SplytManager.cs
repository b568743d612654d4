/*
 * Keeps one persistent analytics object that, on its first Awake, sets the Mixpanel identity and
 * super properties, seeds PlayerPrefs counters on first install, updates day and session counts,
 * sends launch events and profile data, and starts AppsFlyer outside the editor. Static methods
 * called from gameplay and store code turn tower, level and purchase actions into Mixpanel events
 * and profile updates. Running store and level totals live in PlayerPrefs so they survive
 * restarts. CalculateHighestLevel reads LevelIntList, which only Awake fills, so the primary
 * instance must have awoken first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SplytManager : MonoBehaviour {

	/// <summary>
	/// Set by the first SplytManager to awake; later copies destroy their own GameObject, so static
	/// callers go through one persistent object.
	/// </summary>
	public static SplytManager instance;

    public string customerId = "YOUR_SPLYT_CUSTOMER_ID";
	public readonly string mixpanelToken = "YOUR_MIXPANEL_TOKEN";
	public string appsFlyerToken = "YOUR_APPSFLYER_DEV_KEY";
	public readonly string buildVersion = "1.0.0";
	private int currentDay;

	/// <summary>
	/// Start of the current foreground stretch, reset in Awake and on every pause and resume, so
	/// each "app-session" duration covers only time since the last of these.
	/// </summary>
	private DateTime lastTime;
	/// <summary>
	/// These static counters are zeroed in Awake and only incremented by the static handlers, so
	/// they count actions in the current run and are not saved.
	/// </summary>
	public static int totalTowersPlaced = 0;
	public static int totalTowersSold = 0;
	public static int totalTowersUpgraded = 0;
	public static int totalTowerTypes = 8;

	//Maps level numbers to the level names used for the highest unlocked level.
	public static Dictionary<int, string> LevelIntList;

	public static int totalFlashlightsUsed = 0;
	public static int totalFreezeUsed = 0;
	public static int totalRewindsUsed = 0;
	public static int totalCapsUsed = 0;

	/// <summary>
	/// Level names that get a "FirstTry" flag on first install; they must match the names later
	/// passed to isFirstTry and RecordFirstTry.
	/// </summary>
	private static string[] nightList = {"BedroomTutorial","BedroomNight1","BedroomNight2","BedroomNight3"
		,"LivingRoom1","LivingRoom2","LivingRoom3","Kitchen1","Kitchen2","Kitchen3","Basement1","Basement2"
		,"Basement3","attic1","attic2","attic3","Garage1","Garage2","Garage3"};

	void Awake(){
		if (instance == null) {
			instance = this;
			Debug.Log ("Instance was made");
		}
		// A duplicate skips all setup below, though it still sets lastTime at the end before its
		// Destroy takes effect.
		if (instance != this) {
			Destroy (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
		
		
//On "Awake," reset the local variables
		totalTowersPlaced = 0;
		totalTowersSold = 0;
		totalTowersUpgraded = 0;
		totalFlashlightsUsed = 0;
		totalFreezeUsed = 0;
		totalRewindsUsed = 0;
		totalCapsUsed = 0;


		// In the editor every run shares one fixed id, so editor sessions are grouped under one
		// Mixpanel user rather than the machine's device id.
		string deviceId = "devTeam";

		if (!Application.isEditor) {
			deviceId = SystemInfo.deviceUniqueIdentifier;
		}

		Mixpanel.DistinctID = deviceId;
		Mixpanel.Token = mixpanelToken;
		Mixpanel.SuperProperties.Clear ();
		Mixpanel.SuperProperties.Add ("Distinct_id", Mixpanel.DistinctID);

			// GetInt returns 0 for a missing key, so this block runs only until "FirstUse" is
			// stored as 1, normally on the very first launch.
			if (PlayerPrefs.GetInt ("FirstUse") == 0) {
				PlayerPrefs.SetString ("Date:First use", DateTime.Now.ToString ("yyyy-MM-ddTHH:mm:ss"));
				Mixpanel.SuperProperties.Add ("Date:First use", PlayerPrefs.GetString ("Date:First use"));

				PlayerPrefs.SetString ("FirstDay", DateTime.Now.ToString ("yyyy-MM-dd"));
				Mixpanel.SendEvent ("Install");
				PlayerPrefs.SetInt ("FirstUse", 1);
				Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
					{"Highest Level Unlocked", "Tutorial" }
				});
				PlayerPrefs.SetString ("Initial Version", buildVersion);
				setupFirstTry ();
				PlayerPrefs.SetInt ("Store Counter", 0);

				//Setup Facebook analytics
				PlayerPrefs.SetInt ("Facebook Shares", 0);
				PlayerPrefs.Save ();

				//Setup Store Properties
				SetupStoreProperties ();
			}

			// The first-launch branch already added this key; removing it before adding again
			// keeps a single entry and, on later launches, restores it from the stored value.
			Mixpanel.SuperProperties.Remove ("Date:First use");
			Mixpanel.SuperProperties.Add ("Date:First use", PlayerPrefs.GetString ("Date:First use"));


			// On first launch the stored day is 0, so calculateDifferenceDays runs, but "FirstDay"
			// was just set to today and no day is added.
			currentDay = (DateTime.Today - DateTime.MinValue).Days;
			if (PlayerPrefs.GetInt ("CurrentDay") != currentDay) {
				Debug.Log (PlayerPrefs.GetInt ("CurrentDay"));
				Debug.Log (currentDay);
				PlayerPrefs.SetInt ("CurrentDay", currentDay);
				calculateDifferenceDays ();
			}

			Mixpanel.SuperProperties.Add ("Date: Facebook Connect", PlayerPrefs.GetString ("fbconnect", "Not Connected"));
			Mixpanel.SuperProperties.Add ("Demographic Data: User Type", "Guest");

			Mixpanel.SuperProperties.Add ("Days in App", PlayerPrefs.GetInt ("DaysSinceStart"));




			/**
		 * This sets up a basic counter of the amount of times the player
		 * launched the app, sets it in preferences and sets it in mixpanel
		 ****/
			if (PlayerPrefs.HasKey ("Sessions")) {
				Mixpanel.SuperProperties.Remove ("Sessions Counter");
				// A missing "Sessions" starts at 1; otherwise the count rises once per Awake of
				// the primary instance, that is once per launch, not per resume.
				PlayerPrefs.SetInt ("Sessions", PlayerPrefs.GetInt ("Sessions") + 1);
			} else {
				PlayerPrefs.SetInt ("Sessions", 1);
			}

			Mixpanel.SuperProperties.Add ("Sessions Counter", PlayerPrefs.GetInt ("Sessions"));
			PlayerPrefs.Save ();

		//Send GameOpened on the first launch or after returning from a pause
		if(!PlayerPrefs.HasKey ("GameOpened") || PlayerPrefs.GetInt("GameOpened") == -1) {
			// "GameOpened" becomes -1 only in OnApplicationPause(true), and this check runs only
			// in Awake, so the event goes out on the first launch or a launch after a run that
			// paused; a launch after a run that never paused sends nothing.
			Mixpanel.SendEvent ("GameOpened", new Dictionary<string, object>() {
				{"Date: Last Seen", System.DateTime.Now.ToString ("yyyy-MM-ddTHH:mm:ss")}});
			PlayerPrefs.SetInt("GameOpened", 1);
			PlayerPrefs.Save ();
		}

			if (LevelIntList == null) {
				setupLevelIntList ();	
			}
		

			//Remove superproperty and reset
			if(Mixpanel.SuperProperties.ContainsKey("Current Version")){
				Mixpanel.SuperProperties.Remove("Current Version");
			}
			Mixpanel.SuperProperties.Add("Current Version", buildVersion);
			// Pushes the values just updated above onto the Mixpanel profile on every launch.
			Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
				{"Initial Version", PlayerPrefs.GetString("Initial Version")},
				{"Current Version", buildVersion},
				{"Date:First use", PlayerPrefs.GetString ("Date:First use")},
				{"Date: Last Seen", System.DateTime.Now.ToString ("yyyy-MM-ddTHH:mm:ss")},
				{"Days in App", PlayerPrefs.GetInt ("DaysSinceStart")},
				{"Sessions Counter", PlayerPrefs.GetInt ("Sessions")},
				{"Facebook Shares", PlayerPrefs.GetInt ("Facebook Shares")},
				{"Distinct Id", Mixpanel.DistinctID } });

			if (Application.isEditor == false) {

				//Setup AppsFlyer
				AppsFlyer.setAppsFlyerKey (appsFlyerToken);
				AppsFlyer.trackAppLaunch ();
			}

		}
		lastTime = System.DateTime.Now;
	}

	public static void OnTowerPlace(TowerBase typePlaced){
		totalTowersPlaced++;

	}
	
	public static void OnTowerSold(){
		totalTowersSold++;
	}

	public static void OnTowerUpgrade(){
		totalTowersUpgraded++;
	}

	/// <summary>
	/// Sends the hour the stretch began and its length in whole seconds; lastTime 10:00:00 and a
	/// pause at 10:05:30 give start-hours 10 and duration 330, and Duration() keeps the span
	/// positive if the clock moved backwards.
	/// </summary>
	void OnApplicationPause(bool Pause){
		if (Pause == true) {
			SendEvent ("app-session", new Dictionary<string, object>() {
				{"start-hours", lastTime.Hour},
				{"duration", (int)((System.DateTime.Now - lastTime).Duration()).TotalSeconds},
			});

			lastTime = System.DateTime.Now;
			PlayerPrefs.SetInt ("GameOpened", -1);
			PlayerPrefs.Save ();
		} else {
			lastTime = System.DateTime.Now;
		}
	}
		
	/// <summary>
	/// "FirstDay" is overwritten whenever a day is added, so it holds the last counted day and
	/// "DaysSinceStart" counts separate days with a launch: install leaves 0, a launch next day
	/// makes 1, a launch a week later makes 2.
	/// </summary>
	void calculateDifferenceDays(){
		int days = PlayerPrefs.GetInt ("DaysSinceStart");

		if(PlayerPrefs.GetString("FirstDay") != DateTime.Now.ToString("yyyy-MM-dd")){
			days++;
			PlayerPrefs.SetInt ("DaysSinceStart", days);
			PlayerPrefs.SetString ("FirstDay", DateTime.Now.ToString ("yyyy-MM-dd"));
		}
	
	}

	public static void SendEvent(string eventName, Dictionary<string, object> properties = null){
		Mixpanel.SendEvent (eventName, properties);
	}

	/// <summary>
	/// Numbers missing from LevelIntList, such as below 7 or above 24, leave levelUnlockedString
	/// null and null is sent; if Awake has not filled LevelIntList, TryGetValue throws
	/// NullReferenceException.
	/// </summary>
	public static void CalculateHighestLevel(int level){
		string levelUnlockedString;
		LevelIntList.TryGetValue (level, out levelUnlockedString);
			
		Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
			{"Highest Level Unlocked", levelUnlockedString}});
	}

	/// <summary>
	/// Only missing keys are written as 0, so a flag already set to 1 is kept; indexCounter walks
	/// nightList in step with the foreach.
	/// </summary>
	private void setupFirstTry() {
		int indexCounter = 0;
		foreach(string night in nightList) {
			if(!PlayerPrefs.HasKey("FirstTry" + nightList[indexCounter])) {
				PlayerPrefs.SetInt("FirstTry" + nightList[indexCounter], 0);
			}
			indexCounter++;
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A name with no stored flag reads as 0 and counts as a first try, including names outside
	/// nightList.
	/// </summary>
	public static bool isFirstTry(string LevelName) {
		return PlayerPrefs.GetInt ("FirstTry" + LevelName) == 0 ? true : false;
	}

	/// <summary>
	/// Moves the flag from 0 to 1 once; later calls leave it at 1 and skip the save.
	/// </summary>
	public static void RecordFirstTry(string LevelName) {
		if (PlayerPrefs.GetInt ("FirstTry" + LevelName) == 0) {
			PlayerPrefs.SetInt ("FirstTry" + LevelName, 1);
			PlayerPrefs.Save();
		}else {
			return;
		}
	}

	/// <summary>
	/// Numbers 7 to 24 map to the names sent as "Highest Level Unlocked"; the tutorial has no
	/// number here and is sent as "Tutorial" on install.
	/// </summary>
	void setupLevelIntList(){
		LevelIntList = new Dictionary<int, string>{
			{7, "BedroomNight1"},{8, "BedroomNight2"},{9, "BedroomNight3"}

				,{10, "LivingRoom1"},{11, "LivingRoom2"},{12, "LivingRoom3"}
				,{13, "Kitchen1" }, {14, "Kitchen2"},{15, "Kitchen3"},{16, "Basement1"},
				{17, "Basement2"},{18, "Basement3"},{19, "attic1"},
				{20, "attic2"},{21, "attic3" }, {22, "Garage1"},{23, "Garage2"},{24, "Garage3"}

			};

	}

	public static string GetCurrentTime(){
		return DateTime.Now.ToString ("yyyy-MM-ddTHH:mm:ss");
	}

	public static void FirstClickEvent(System.Object clicked){
		string eventName = "Store First Click";
		Dictionary<string, object> properties = new Dictionary<string, object> ();
		properties.Add ("Item First Clicked", clicked);
		SendEvent (eventName, properties);

	}

	/// <summary>
	/// Keys come from purchase.ToString(), so a purchase whose text is "Rewind" raises "Rewind
	/// Purchased", a key SetupStoreProperties zeroes; any other text starts its own counter from 0.
	/// </summary>
	public static void PurchasedPowerupEvent(System.Object purchase, string cost){
		PlayerPrefs.SetInt ("totalPowerupsPurchased", PlayerPrefs.GetInt ("totalPowerupsPurchased") +1);
		PlayerPrefs.SetInt (purchase + " Purchased", PlayerPrefs.GetInt (purchase + " Purchased") + 1);
		string eventName = "Powerup Purchased";
		Dictionary<string, object> properties = new Dictionary<string, object> ();
		properties.Add ("Purchased Powerup", purchase);
		properties.Add ("Cost", cost);
		properties.Add ("Remaining Gold", Unibiller.GetCurrencyBalance ("Gold Coin"));

		SendEvent (eventName, properties);
		Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
			{"Current Gold", Unibiller.GetCurrencyBalance ("Gold Coin")},
			{"Total PowerUps Purchased", PlayerPrefs.GetInt ("totalPowerupsPurchased")},
			{ purchase.ToString() + " Purchases", PlayerPrefs.GetInt(purchase + " Purchased") },
		
		});
		PlayerPrefs.Save ();
	}	

	/// <summary>
	/// Overwrites every store counter with 0; Awake calls it only in the first-use branch, and any
	/// later call wipes accumulated totals.
	/// </summary>
	public static void SetupStoreProperties(){
		PlayerPrefs.SetInt ("totalPowerupsPurchased", 0);
		PlayerPrefs.SetInt ("totalGoldPurchases", 0);
		PlayerPrefs.SetInt ("Gold Coins: 60! Interests", 0);
		PlayerPrefs.SetInt ("Gold Coins: 180! Interests", 0);
		PlayerPrefs.SetInt ("Gold Coins: 320! Interests", 0);
		PlayerPrefs.SetInt ("Gold Coins: 600! Interests", 0);
		PlayerPrefs.SetFloat ("USD Spent", 0f);

		//Game Variables
		PlayerPrefs.SetInt("Total Gold Accumulated", 0);
		PlayerPrefs.SetInt ("Flash Freeze Purchased", 0);
		PlayerPrefs.SetInt ("Rewind Purchased", 0);
		PlayerPrefs.SetInt ("Flashlight Purchased", 0);
		PlayerPrefs.Save ();
	}


	/// <summary>
	/// name prefixes the key, so "Gold Coins: 60!" raises "Gold Coins: 60! Interests", one of the
	/// counters SetupStoreProperties zeroes.
	/// </summary>
	public static void PurchaseInterest(string name){
		PlayerPrefs.SetInt (name + " Interests", PlayerPrefs.GetInt (name + " Interests") + 1);
		Mixpanel.SendPeople (Mixpanel.DistinctID, new Dictionary<string, object>() {
			{name + " Interests", PlayerPrefs.GetInt (name + " Interests")}});
		
		PlayerPrefs.Save ();
		string eventName = "Purchase Interest";
		Dictionary<string, object> properties = new Dictionary<string, object> ();
		properties.Add ("Gold Interested in", name);
		SendEvent (eventName, properties);
	}

	public static void ItemViewedPowerup(string name, float cost){
		string eventName = "Item Viewed";
		Dictionary<string, object> properties = new Dictionary<string, object> ();
		properties.Add ("Viewed Item was", name);
		properties.Add ("Current Gold", Unibiller.GetCurrencyBalance ("Gold Coin"));
		properties.Add ("Item cost", cost);
		// The balance is cast to int and compared with >=, so a balance equal to the cost counts
		// as purchasable.
		properties.Add ("Could be Purchased?", ((int)Unibiller.GetCurrencyBalance ("Gold Coin") >= cost) ? true: false);
		SendEvent (eventName, properties);
	}

	public static void GoldViewed(string name){
		string eventName = "Gold Viewed";
		Dictionary<string, object> properties = new Dictionary<string, object> ();
		properties.Add ("Viewed Gold was", name);
		SendEvent (eventName, properties);

	}
}
