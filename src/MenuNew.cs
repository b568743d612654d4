/*
 * Runs the main menu. On load it reads the saved last level to label the play button Start or
 * Continue. Each button handler plays the shared click sound from OptionsManager at master times
 * effects volume, then loads its scene. Every frame, Update hides the whole menu while
 * OptionsManager.instance.displayOptions is true and shows it otherwise, so the options panel and
 * the menu never appear together. Awake must run before Start, because Start copies the label that
 * Awake chose.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuNew : MonoBehaviour {

	
	public bool originalUI;
	private Rect nightLightSwitch;
	private bool nightLightOff;

	private FMOD_StudioEventEmitter fmodController;

	private float scaleFactor;

	private float timeOffset;

	private float oldBrightness;
	private float newBrightness;

	int lastPlayedLevel;
	private float flickerRate = 0.2f;

	string startOrContinue = "Start";

	public Canvas myCanvas;
	public Button playButton;
	public Button levelSelectButton;
	public Button storeButton;
	public Button creditsButton;
	public Button optionsButton;
	public Button facebookButton;
	public Button twitterButton;

	public Text Play;
	public Text midnightLabel;

	public Text vNumber;

	void Awake()
	{
		vNumber.text = "v" + Application.version;

		// A missing key or a saved value below 3 is written back as 3, so lastPlayedLevel is never
		// below 3 after Awake. Only a stored value above 3 switches the label to Continue; exactly
		// 3 keeps Start.
		if (PlayerPrefs.HasKey ("LastPlayedLevel")) {
			if (PlayerPrefs.GetInt ("LastPlayedLevel") < 3) {
				PlayerPrefs.SetInt("LastPlayedLevel", 3);
				lastPlayedLevel = 3;
			} else {
				lastPlayedLevel = PlayerPrefs.GetInt ("LastPlayedLevel");
				if(lastPlayedLevel != 3)
				{
					startOrContinue = "Continue";
				}
			}
		} else {
			PlayerPrefs.SetInt ("LastPlayedLevel", 3);
			lastPlayedLevel = 3;
		}
	}

	// Use this for initialization
	void Start () {

		fmodController = Camera.main.GetComponent<FMOD_StudioEventEmitter>();

		Play.text = startOrContinue;
	}

	public void PlayGame(Button playButton)
	{
		// Click volume is the product of the two settings, so master 0.5 and effects 0.8 give 0.4.
		// Every handler below starts with the same two steps.
		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;

		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource>().Play();
		// The scene is the saved level plus 3. A saved 3 gives 6, which is below 8, so build index
		// 6 loads directly. A saved 5 gives 8, so that target is saved as IntLevelWanted, with
		// CameFrom set to Other, before towerSelector loads.
		if (lastPlayedLevel + 3 >= 8) {
			PlayerPrefs.SetString ("CameFrom", "Other");
			PlayerPrefs.SetInt ("IntLevelWanted", lastPlayedLevel + 3);
			PlayerPrefs.Save ();
			Application.LoadLevel ("towerSelector");
			
		} else {
			Application.LoadLevel (lastPlayedLevel + 3);
		}
	}
	
	public void LevelSelect(Button levelSelectButton)
	{
		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;

		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource>().Play();

		Application.LoadLevel("LevelSelect");
	}

	public void Store(Button storeButton)
	{

		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;

		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource>().Play();
		
		Application.LoadLevel(2);
	}
	
	public void Options(Button optionsButton)
	{

		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;

		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource>().Play();
		
		// This only raises the flag; Update hides the menu on the next frame.
		OptionsManager.instance.displayOptions = true;
		
	}

	public void Credits(Button creditsButton)
	{

		OptionsManager.instance.audioSourceOptions.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;

		OptionsManager.instance.audioSourceOptions.GetComponent<AudioSource>().Play();
		Application.LoadLevel(1);
	
	}

	// Update is called once per frame
	void Update () {
		if (OptionsManager.instance.displayOptions) {
			HideMenuGui ();
		} else {
			ShowMenuGui ();
		}
	}
	
	void Flicker() {
		
	}

	/// <summary>
	/// Every element needs a CanvasGroup, or GetComponent returns null and the assignment throws.
	/// Alpha 0 hides the element, and disabling the Button stops it taking clicks.
	/// </summary>
	void HideMenuGui()
	{
		playButton.GetComponent<CanvasGroup>().alpha = 0;
		playButton.enabled = false;
	
		levelSelectButton.GetComponent<CanvasGroup>().alpha = 0;
		levelSelectButton.enabled = false;

		storeButton.GetComponent<CanvasGroup>().alpha = 0;;
		storeButton.enabled = false;
		
		creditsButton.GetComponent<CanvasGroup>().alpha = 0;;
		creditsButton.enabled = false;
		
		optionsButton.GetComponent<CanvasGroup>().alpha = 0;;
		optionsButton.enabled = false;

		facebookButton.GetComponent<CanvasGroup>().alpha = 0;;
		facebookButton.enabled = false;
		
		twitterButton.GetComponent<CanvasGroup>().alpha = 0;;
		twitterButton.enabled = false;

		midnightLabel.GetComponent<CanvasGroup>().alpha = 0;;
		midnightLabel.enabled = false;

	}
	
	/// <summary>
	/// This runs every frame while the options flag is off, so anything hidden is restored at once.
	/// </summary>
	void ShowMenuGui()
	{
		playButton.GetComponent<CanvasGroup>().alpha = 1;
		playButton.enabled = true;
		
		levelSelectButton.GetComponent<CanvasGroup>().alpha = 1;
		levelSelectButton.enabled = true;
		
		storeButton.GetComponent<CanvasGroup>().alpha = 1;
		storeButton.enabled = true;
		
		creditsButton.GetComponent<CanvasGroup>().alpha = 1;
		creditsButton.enabled = true;
		
		optionsButton.GetComponent<CanvasGroup>().alpha = 1;
		optionsButton.enabled = true;
		
		facebookButton.GetComponent<CanvasGroup>().alpha = 1;
		facebookButton.enabled = true;
		
		twitterButton.GetComponent<CanvasGroup>().alpha = 1;
		twitterButton.enabled = true;

		midnightLabel.GetComponent<CanvasGroup>().alpha = 1;
		midnightLabel.enabled = true;
		
	}
}
