/*
 * Draws an immediate-mode OnGUI options menu that keeps every setting itself: three volume
 * sliders, tutorial and grid toggles, and Cancel and Confirm buttons. Awake loads the settings
 * from PlayerPrefs with defaults, saves them back at once, and works out a clamped DPI. While
 * displayOptions is true, OnGUI lays out a modal box sized from the screen height. Confirm saves,
 * Cancel reloads, and both close the menu and re-enable every MenuButton. Every OnGUI call also
 * sets the "Music" source volume to master × music, so slider moves are heard at once.
 */
using UnityEngine;
using UnityEngine.UI; 		//for UI elements like buttons and sliders

public class OptionsManagerOld : MonoBehaviour {

	public static OptionsManagerOld instance;

	private AudioSource music;

	public GUISkin skin;

	public bool displayOptions;

	public float musicVolume = 1f;
	public float effectsVolume = 0.5f;
	public float masterVolume = 1f;

	public int tutorialEnabled = 1;

	public bool tapToPlace = true;

	public int gridAlways = -1;

	/// <summary>
	/// Screen.dpi is clamped to this range, for example 300 becomes 144 and 40 becomes 56.
	/// </summary>
	public int maxDpi = 144, minDpi = 56;
	public float scaling = 1f, workingDpi = 96f;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);

		tapToPlace = false;

		// Screen.dpi is 0 when the platform cannot report it, and 96 is used in that case.
		if (Screen.dpi <= 0) {
			workingDpi = 96;
		}
		else
		{
			workingDpi = Mathf.Clamp (Screen.dpi, minDpi, maxDpi);
		}

		ReadFromPlayerPrefs ();

		SaveToPlayerPrefs ();
	}

	// Use this for initialization
	void Start () {

		// Label and button fonts are 6.7% of screen height, for example round(1080 × 0.067) = 72.
		skin.label.fontSize = Mathf.RoundToInt (Screen.height * 0.067f);
		skin.button.fontSize = Mathf.RoundToInt (Screen.height * 0.067f);

	}

	void OnGUI () {

		// The lookup repeats on each OnGUI call until an object named "Music" exists.
		if (!music) {
			GameObject musicPlaying = GameObject.Find ("Music");
			if (musicPlaying) {
				music = GameObject.Find ("Music").GetComponent<AudioSource>();
			}
		}

		GUI.skin = skin;

		if (displayOptions) {

			// Rows are heightButton = 0.9 × 0.18 = 16.2% of screen height tall. For a height of
			// 1000 the box is 800 wide with startZ 100 and rows of 162, giving sliders at y 181,
			// 262 and 343, toggles at 424 and 586, and buttons at 748, each plus offset.
			float boxLength = Screen.height * .8f;
			float initX = (Screen.width - boxLength) / 2f;
			int offset = 3;
			float startZ = Screen.height * .1f;
			float heightTotal = Screen.height * .9f;
			float heightButton = heightTotal * 0.18f;

			// The modal box is drawn at 70% alpha, and the colour is reset to opaque before the
			// controls are drawn.
			GUI.backgroundColor = new Color (1, 1, 1, 0.7f);

			//MODAL WINDOW BG
			GUI.Box (new Rect (initX - offset*4, startZ - heightButton * .3f, boxLength + offset * 8, Screen.height * .9f), "");


			GUI.backgroundColor = new Color (1, 1, 1, 1f);
			//Title
			GUI.Label (new Rect (initX + offset, startZ - heightButton * .3f + offset, boxLength - offset * 2, heightButton - offset*2), "Volume:");

			//Volume Sliders
			//music
			GUI.Label(new Rect(initX + offset, startZ + heightButton * .5f + offset, boxLength*.3f - offset*2, heightButton*.5f - offset*2), "Music");
			// Each slider returns its new value straight into the field, within the range 0 to 1.
			musicVolume = GUI.HorizontalSlider(new Rect(initX + boxLength*.3f, startZ + heightButton * .5f + offset, boxLength*.7f - offset*2, heightButton*.5f - offset*2), musicVolume, 0f, 1f);
			//effects
			GUI.Label(new Rect(initX + offset, startZ + heightButton * 1f + offset, boxLength*.3f - offset*2, heightButton*.5f - offset*2), "Effects");
			effectsVolume = GUI.HorizontalSlider(new Rect(initX + boxLength*.3f, startZ + heightButton * 1f + offset, boxLength*.7f - offset*2, heightButton*.5f - offset*2), effectsVolume, 0f, 1f);
			//master
			GUI.Label(new Rect(initX + offset, startZ + heightButton * 1.5f + offset, boxLength*.3f - offset*2, heightButton*.5f - offset*2), "Master");
			masterVolume = GUI.HorizontalSlider(new Rect(initX + boxLength*.3f, startZ + heightButton * 1.5f + offset, boxLength*.7f - offset*2, heightButton*.5f - offset*2), masterVolume, 0f, 1f);

			string textTutorial = tutorialEnabled == 1 ? "Tutorial: On" : "Tutorial: Off";
			// GUI.Button returns true on the click, and negation then flips the value between 1
			// and -1.
			if (GUI.Button(new Rect(initX + offset, startZ + heightButton * 2 + offset, boxLength - offset*2, heightButton - offset*2), textTutorial)) {
				tutorialEnabled = -tutorialEnabled;
			}

			string textShowGrid = gridAlways == 1 ? "Show Grid: Always" : "Show Grid: When Placing";
			if (GUI.Button(new Rect(initX + offset, startZ + heightButton * 3 + offset, boxLength - offset*2, heightButton - offset*2), textShowGrid)) {
				gridAlways = -gridAlways;
			}

			//BUTTONS
			//CANCEL
			if (GUI.Button(new Rect(initX + offset, startZ + heightButton * 4 + offset, boxLength/2 - offset*2, heightButton - offset * 2), "Cancel")) {
				// Reloading from PlayerPrefs throws away every change made since the last save.
				ReadFromPlayerPrefs ();
				displayOptions = false;
				instance.displayOptions = false;
				// MenuButton objects are turned back on, both their script and their renderer and
				// collider, so each one must carry both components.
				foreach(MenuButton button in FindObjectsOfType(typeof(MenuButton)))
				{
					button.enabled = true;
					button.GetComponent<Renderer>().enabled = true;
					button.GetComponent<Collider>().enabled = true;
				}
			}
			//CONFIRM
			if (GUI.Button(new Rect(initX + offset + boxLength/2, startZ + heightButton * 4 + offset, boxLength/2 - offset*2, heightButton - offset * 2), "Confirm")) {
				// Confirm writes all five settings and flushes them to disk.
				SaveToPlayerPrefs ();
				displayOptions = false;
				instance.displayOptions = false;
				foreach(MenuButton button in FindObjectsOfType(typeof(MenuButton)))
				{
					button.enabled = true;
					button.GetComponent<Renderer>().enabled = true;
					button.GetComponent<Collider>().enabled = true;
				}
			}
		}

		// This runs even while the menu is hidden, so the music volume always follows the current
		// fields.
		if (music) {
			music.volume = masterVolume * musicVolume;
		}
	}

	void SaveToPlayerPrefs ()
	{
		PlayerPrefs.SetFloat ("MusicVolume", musicVolume);
		PlayerPrefs.SetFloat ("EffectsVolume", effectsVolume);
		PlayerPrefs.SetFloat ("MasterVolume", masterVolume);

		PlayerPrefs.SetInt ("TutorialEnabled", tutorialEnabled);
		PlayerPrefs.SetInt ("GridAlways", gridAlways);

		PlayerPrefs.Save ();
	}

	void ReadFromPlayerPrefs ()
	{
		musicVolume = PlayerPrefs.HasKey ("MusicVolume") ? PlayerPrefs.GetFloat ("MusicVolume") : 1f;
		effectsVolume = PlayerPrefs.HasKey ("EffectsVolume") ? PlayerPrefs.GetFloat ("EffectsVolume") : 0.5f;
		masterVolume = PlayerPrefs.HasKey ("MasterVolume") ? PlayerPrefs.GetFloat ("MasterVolume") : 1f;
		
		// A missing key gives the defaults tutorial on (1) and grid -1.
		tutorialEnabled = PlayerPrefs.HasKey ("TutorialEnabled") ? PlayerPrefs.GetInt ("TutorialEnabled") : 1;
		gridAlways = PlayerPrefs.HasKey ("GridAlways") ? PlayerPrefs.GetInt ("GridAlways") : -1;
	}

}
