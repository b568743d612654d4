/*
 * Drives the title screen. OnGUI draws immediate-mode buttons that play a click sound at a volume
 * taken from OptionsManagerOld and then load scenes, while Update and Flicker animate a glow
 * overlay and handle a night-light switch. Awake reads the saved level from PlayerPrefs so the
 * main button reads Start or Continue, and Start scales the background textures to cover the
 * screen and begins the flicker loop. The originalUI flag picks between two layouts, and only the
 * second has a Store button. Buttons are hidden, and the switch ignores presses, while
 * OptionsManagerOld's displayOptions is set.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public string versionNumber = "0.2.1";

	public GUITexture MainMenu;
	public GUITexture MainMenuGlow;
    public Texture creepyTexture;
    public GUISkin terrorskin;
    public Font titleFont;
    public bool originalUI;

    /// <summary>
    /// Built in Start from screen fractions and tested against UniversalInput in Update.
    /// </summary>
    Rect nightLightSwitch;
    bool nightLightOff = false;

    FMOD_StudioEventEmitter fmodController;

    /// <summary>
    /// timeOffset is when the current fade began, and oldBrightness and newBrightness are its start
    /// and end alpha; scaleFactor is the cover scale computed in Start.
    /// </summary>
    float scaleFactor, timeOffset, oldBrightness, newBrightness;
    float flickerRate = 0.2f;
    Texture normalTexture;
    int lastPlayedLevel;
    string startOrContinue = "Start";
    AudioSource audioSource;

    void Awake()
    {
        // On first launch the key is written as 0, so lastPlayedLevel keeps its default 0 and the
        // label stays Start; any nonzero saved value switches it to Continue.
        if (!PlayerPrefs.HasKey("LastPlayedLevel"))
        {
            PlayerPrefs.SetInt("LastPlayedLevel", 0);
        }
        else
        {
            lastPlayedLevel = PlayerPrefs.GetInt("LastPlayedLevel");
            if (lastPlayedLevel != 0)
            {
                startOrContinue = "Continue";
            }
        }
        Debug.Log("Last played: " + lastPlayedLevel);
    }

	void OnGUI()
	{
		GUI.skin = terrorskin;
        if (originalUI)
        {
            //Sizing of buttons and title
            float guiScale = Mathf.Max(Screen.width / 780f, Screen.height / 585f);

            if (!OptionsManagerOld.instance.displayOptions)
		    {
		        // The skin is shared, so its font size is saved here and restored after the last
		        // button instead of staying at the last size set below.
		        int tempSize = terrorskin.button.fontSize;
                if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.72f, Screen.width * 0.30f, Screen.height * 0.12f), "Room Select"))
                {
                    // Volume is master times effects volume and is set before Play so the click
                    // uses the current options.
                    audioSource.volume = OptionsManagerOld.instance.masterVolume*OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = false;
                    Application.LoadLevel(2);
                }

                // GUI.Button reads the skin when called, so this size applies only to the buttons
                // drawn after it.
                terrorskin.button.fontSize = Mathf.RoundToInt(Screen.height*0.10f);

                if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.55f, Screen.width * 0.30f, Screen.height * 0.17f), startOrContinue))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = false;
                    // The scene index is the saved level plus 3: saved 0 loads scene 3 and saved 1
                    // loads scene 4, but saved 2 gives 5, so 5 is stored as IntLevelWanted with
                    // CameFrom set to Other and the towerSelector scene loads instead.
                    if (lastPlayedLevel + 3 >= 5)
                    {
                        PlayerPrefs.SetString("CameFrom", "Other");
                        PlayerPrefs.SetInt("IntLevelWanted", lastPlayedLevel + 3);
                        PlayerPrefs.Save();
                        Application.LoadLevel("towerSelector");
                    }
                    else
                        Application.LoadLevel(lastPlayedLevel + 3);
                }

                terrorskin.button.fontSize = Mathf.RoundToInt(Screen.height * 0.045f);

                if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.84f, Screen.width * 0.15f, Screen.height * 0.12f), "Options"))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = true;
                }
                if (GUI.Button(new Rect(Screen.width * 0.67f, Screen.height * 0.84f, Screen.width * 0.15f, Screen.height * 0.12f), "Credits"))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = false;
                    Application.LoadLevel(1);
                }

                terrorskin.button.fontSize = tempSize;


                // A fresh style is built each frame; at 720 pixels high the title is 720/16 = 45
                // and the version 720/38 = 18, using integer division.
                GUIStyle myStyle = new GUIStyle();
                myStyle.font = titleFont;
                myStyle.fontSize = Screen.height/16;
                myStyle.normal.textColor = Color.white;

                // The x position is a fraction of the screen height, not the width.
                GUI.Label(new Rect(Screen.height*0.07f, Screen.height*0.8f, Screen.width*0.5f, Screen.height*0.2f), "Midnight Terrors", myStyle);
                myStyle.fontSize = Screen.height/38;
                GUI.Label(new Rect(Screen.height*0.07f, (Screen.height*0.8f) + guiScale*40, Screen.width*0.5f, Screen.height*0.2f), versionNumber.ToString(), myStyle);
                
		    }
        }
        else
        {
            //Sizing of buttons and title
            float guiScale = Mathf.Max(Screen.width / 780f, Screen.height / 585f);

            if (!OptionsManagerOld.instance.displayOptions)
            {
                int tempSize = terrorskin.button.fontSize;

                if (GUI.Button(new Rect(Screen.width * 0.64f, Screen.height * 0.68f, Screen.width * 0.30f, Screen.height * 0.12f), "Room Select"))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = false;
                    Application.LoadLevel(2);
                }

                terrorskin.button.fontSize = Mathf.RoundToInt(Screen.height * 0.10f);

                if (GUI.Button(new Rect(Screen.width * 0.33f, Screen.height * 0.72f, Screen.width * 0.30f, Screen.height * 0.17f), startOrContinue))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = false;
                    // Same level mapping as in the original layout above.
                    if (lastPlayedLevel + 3 >= 5)
                    {
                        PlayerPrefs.SetString("CameFrom", "Other");
                        PlayerPrefs.SetInt("IntLevelWanted", lastPlayedLevel + 3);
                        PlayerPrefs.Save();
                        Application.LoadLevel("towerSelector");
                    }
                    else
                        Application.LoadLevel(lastPlayedLevel + 3);
                }

                terrorskin.button.fontSize = Mathf.RoundToInt(Screen.height * 0.045f);

                if (GUI.Button(new Rect(Screen.width * 0.64f, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.12f), "Options"))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = true;
                }
                if (GUI.Button(new Rect(Screen.width * 0.792f, Screen.height * 0.8f, Screen.width * 0.15f, Screen.height * 0.12f), "Credits"))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = false;
                    Application.LoadLevel(1);
                }
                if (GUI.Button(new Rect(Screen.width * 0.405f, Screen.height * 0.89f, Screen.width * 0.15f, Screen.height * 0.11f), "Store"))
                {
                    audioSource.volume = OptionsManagerOld.instance.masterVolume * OptionsManagerOld.instance.effectsVolume;
                    GetComponent<AudioSource>().Play();
                    OptionsManagerOld.instance.displayOptions = false;

                    // GetInt gives 0 for a missing key, so the first store visit stores 1; the
                    // total is then sent to Mixpanel as a people property under the player's
                    // distinct ID.
                    PlayerPrefs.SetInt("Store Counter", PlayerPrefs.GetInt("Store Counter") + 1);
                    PlayerPrefs.Save();

                    string myDistinctId = Mixpanel.DistinctID;
                    var storeOpenedCounter = new System.Collections.Generic.Dictionary<string, object>();
                    storeOpenedCounter.Add("Store Opened Counter", PlayerPrefs.GetInt("Store Counter"));
                    Mixpanel.SendPeople(myDistinctId, storeOpenedCounter); 

                    // Both purchase totals are created as 0 if absent, so they exist before store
                    // scene 17 loads.
                    if (!PlayerPrefs.HasKey("totalPowerupsPurchased"))
                    {
                        PlayerPrefs.SetInt("totalPowerupsPurchased", 0);
                    }

                    if (!PlayerPrefs.HasKey("totalGoldPurchases"))
                    {
                        PlayerPrefs.SetInt("totalGoldPurchases", 0);
                    }

                    PlayerPrefs.Save();

                    Application.LoadLevel(17);
                }

                terrorskin.button.fontSize = tempSize;


                GUIStyle myStyle = new GUIStyle();
                myStyle.font = titleFont;
                // The title is larger in this layout, a twelfth of the screen height.
                myStyle.fontSize = Screen.height / 12;
                myStyle.normal.textColor = Color.white;

                GUI.Label(new Rect(Screen.height * 0.68f, Screen.height * 0.56f, Screen.width * 0.8f, Screen.height * 0.6f), "Midnight Terrors", myStyle);
                myStyle.fontSize = Screen.height / 38;
                GUI.Label(new Rect(Screen.height * 0.68f, (Screen.height * 0.58f) + guiScale * 40, Screen.width * 0.5f, Screen.height * 0.2f), versionNumber.ToString(), myStyle);

            }
        }
	}

	void Start()
	{
	    // Kept so turning the night light back on can restore the original background.
	    normalTexture = MainMenu.texture;

		audioSource = GetComponent<AudioSource>();

        // Padding is 0.5% of the screen height, with five times as much on the sides; at 1080 high
        // that is 5, giving 25, 25, 5, 5.
        int padding = Mathf.RoundToInt(Screen.height * 0.005f);
        terrorskin.button.padding = new RectOffset(padding * 5, padding * 5, padding, padding);
        terrorskin.button.fontSize = Screen.height/16;

        fmodController = Camera.main.GetComponent<FMOD_StudioEventEmitter>();

		// Taking the larger ratio makes the texture cover the whole screen, cropping one axis; a
		// 1024x768 inset on 1920x1080 gives max(1.875, 1.406) = 1.875, so 1920x1440 centred by the
		// negative half offsets.
		scaleFactor = Mathf.Max(Screen.width / MainMenu.pixelInset.width, Screen.height / MainMenu.pixelInset.height);

		float w = MainMenu.pixelInset.width * scaleFactor;
		float h = MainMenu.pixelInset.height * scaleFactor;

		MainMenu.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		// The glow gets the same inset so both layers line up.
		MainMenuGlow.pixelInset = MainMenu.pixelInset;

		nightLightSwitch = new Rect(Screen.width * 0.84f, Screen.height * 0.6f, Screen.width * 0.062f, Screen.height * 0.083f);

        Flicker();
	}
	
	void Update()
	{
	    // The Lerp factor rises from 0 to 1 over flickerRate seconds since the last Flicker call;
	    // Mathf.Lerp clamps it, so a late frame holds at newBrightness. Only alpha changes, over a
	    // fixed grey.
	    MainMenuGlow.color = new Color(0.5f, 0.5f, 0.5f, Mathf.Lerp(oldBrightness, newBrightness, (Time.time - timeOffset) / flickerRate));

		// A press counts only inside the switch rectangle and only while the options screen is
		// closed.
		if (UniversalInput.press && UniversalInput.inRect(nightLightSwitch) && !OptionsManagerOld.instance.displayOptions)
		{
            MainMenuGlow.enabled = !MainMenuGlow.enabled;

			nightLightOff = !nightLightOff;

            // With the light off the FMOD Lights parameter is 1 and the background shows
            // creepyTexture; turning it back on sets 0 and restores the saved texture, while the
            // glow is toggled in step.
            if (nightLightOff)
			{
			    fmodController.getParameter("Lights").setValue(1f);
                MainMenu.texture = creepyTexture;
            }
		    else
		    {
                fmodController.getParameter("Lights").setValue(0f);
                MainMenu.texture = normalTexture;
            }

            // Awarded on every toggle, in either direction.
            AchievementsManager.Award(AchievementsManager.BedtimeCasey);
		}
	}

    /// <summary>
    /// Each call makes the previous target the new start and picks a random target between 0 and 1,
    /// so fades chain without jumps; newBrightness starts at 0, so the first fade begins from 0.
    /// Invoke reschedules it every flickerRate seconds.
    /// </summary>
    void Flicker()
    {
        timeOffset = Time.time;
        oldBrightness = newBrightness;
        newBrightness = Random.value;
        Invoke("Flicker", flickerRate);
    }
}
