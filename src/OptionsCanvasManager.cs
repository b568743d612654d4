/*
 * Drives the uGUI options canvas. Each frame it shows or hides the canvas according to
 * OptionsManager.instance.displayOptions, refreshes the two toggle labels, and copies the three
 * slider values into public fields that OptionsManager.Update pulls. The button handlers play a
 * click through OptionsManager's audio source. Confirm has both managers write to PlayerPrefs and
 * closes the menu, while Cancel has both reload from PlayerPrefs and closes it. Volume keys are
 * written by OptionsManager; the tutorial and grid keys are written here.
 */
using UnityEngine;
using UnityEngine.UI; 		//for UI elements like buttons and sliders

public class OptionsCanvasManager : MonoBehaviour {

	public static OptionsCanvasManager instance;

	private AudioSource music;

	public GUISkin skin;

	public float musicVolume = 1f;
	public float effectsVolume = 0.5f;
	public float masterVolume = 1f;

	/// <summary>
	/// Holds 1 or -1, not 0 or 1, because the toggle handlers flip it by negation.
	/// </summary>
	public int tutorialEnabled = 1;

	public bool tapToPlace = true;

	/// <summary>
	/// Holds 1 for "Always" and -1 for "When Placing", flipped by negation like tutorialEnabled.
	/// </summary>
	public int gridAlways = -1;

	public float musicVolumeCopy, effectsVolumeCopy, masterVolumeCopy;

	public Canvas optionsCanvas;
	public Button confirmButton, cancelButton, showGridButton, tutorialButton;
	public Slider musicSlider, effectsSlider, masterSlider;
	public Text tutorialText, showGridText;

	/// <summary>
	/// The first instance becomes the singleton and any later duplicate destroys its own
	/// GameObject.
	/// </summary>
	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetFloat returns 0 for a missing key, so these reads rely on
		// OptionsManager.Awake having already written the volume keys; Awake of scene objects runs
		// before any Start.
		musicSlider.value = PlayerPrefs.GetFloat ("MusicVolume");
		effectsSlider.value = PlayerPrefs.GetFloat ("EffectsVolume");
		masterSlider.value = PlayerPrefs.GetFloat ("MasterVolume");
		ReadFromPlayerPrefs ();

	}

	// Update is called once per frame
	void Update () {

		// Visibility is recomputed every frame from the shared flag, so other code opens or closes
		// the menu only by setting displayOptions.
		if (OptionsManager.instance.displayOptions) {
			optionsCanvas.GetComponent<CanvasGroup> ().alpha = 1f;
			optionsCanvas.enabled = true;
		} else {
			optionsCanvas.GetComponent<CanvasGroup> ().alpha = 0f;
			optionsCanvas.enabled = false;
		}

		// Any value other than 1 shows "Off", so -1 and an unexpected stored value both read as
		// off.
		tutorialText.text = tutorialEnabled == 1 ? "Tutorial: On" : "Tutorial: Off";

		showGridText.text = gridAlways == 1 ? "Show Grid: Always" : "Show Grid: When Placing";

		// These copies are the only path from the sliders to OptionsManager, which reads them
		// every frame, so slider moves change the live volumes before Confirm is pressed.
		musicVolumeCopy = musicSlider.value;
		effectsVolumeCopy = effectsSlider.value;
		masterVolumeCopy = masterSlider.value;

	}

	public void ShowGridPressed(Button showGridButton)
	{
		// The click plays at master times effects volume, for example 1 × 0.5 = 0.5.
		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
		OptionsManager.instance.audioSourceOptions.Play();

		// Negation flips 1 to -1 and back; nothing is saved until Confirm.
		gridAlways = -gridAlways;
	}

	public void TutorialPressed(Button tutorialButton) 
	{
		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource> ().Play ();

		tutorialEnabled = -tutorialEnabled;
	}

	public void ConfirmPressed(Button confirmButton)
	{
		// OptionsManager saves its volumes, which hold the slider copies from the last frame, and
		// then this class saves the toggles; each call ends with PlayerPrefs.Save.
		OptionsManager.instance.SaveToPlayerPrefs ();
		SaveToPlayerPrefs ();

		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource> ().Play ();

		OptionsManager.instance.displayOptions = false;
	}
	public void CancelPressed(Button cancelButton)
	{
		// Reloading the sliders from the stored volumes means the next Update copies them back
		// into OptionsManager, which drops unconfirmed slider changes as well as toggle changes.
		OptionsManager.instance.ReadFromPlayerPrefs ();
		ReadFromPlayerPrefs ();

		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource> ().Play ();

		OptionsManager.instance.displayOptions = false;
	}

	void SaveToPlayerPrefs ()
	{
		PlayerPrefs.SetInt ("TutorialEnabled", tutorialEnabled);
		PlayerPrefs.SetInt ("GridAlways", gridAlways);

		PlayerPrefs.Save ();
	}

	void ReadFromPlayerPrefs ()
	{
		// A missing key gives the defaults: tutorial on (1) and grid shown only when placing (-1).
		tutorialEnabled = PlayerPrefs.HasKey ("TutorialEnabled") ? PlayerPrefs.GetInt ("TutorialEnabled") : 1;
		gridAlways = PlayerPrefs.HasKey ("GridAlways") ? PlayerPrefs.GetInt ("GridAlways") : -1;

		musicSlider.value = PlayerPrefs.GetFloat ("MusicVolume");
		effectsSlider.value = PlayerPrefs.GetFloat ("EffectsVolume");
		masterSlider.value = PlayerPrefs.GetFloat ("MasterVolume");
	}

}
