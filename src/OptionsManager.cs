/*
 * Holds the live volume settings and the audio source used for option clicks as a persistent
 * singleton. Awake loads the volumes from PlayerPrefs with defaults and writes them straight back,
 * so the keys exist before OptionsCanvasManager.Start reads them. Each frame it takes the volumes
 * from OptionsCanvasManager's slider copies and sets the music's volume. displayOptions is the flag
 * that the canvas manager reads to show or hide itself.
 */
using UnityEngine;
using UnityEngine.UI; 		//for UI elements like buttons and sliders

public class OptionsManager : MonoBehaviour {

	public static OptionsManager instance;

	public AudioSource audioSourceOptions;

	private AudioSource music;

	public bool displayOptions;

	public float musicVolume = 1f;
	public float effectsVolume = 0.5f;
	public float masterVolume = 1f;

	public bool tapToPlace;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);

		audioSourceOptions = GetComponent<AudioSource>();

		// Reading and then saving stores the defaults 1, 0.5 and 1 on first launch and rewrites
		// the stored values otherwise.
		ReadFromPlayerPrefs ();

		SaveToPlayerPrefs ();
	}

	// Use this for initialization
	void Start () {
	
		// The object named "Music" is looked up and its volume set to master × music; Update runs
		// this again each frame, so slider changes and a later scene's "Music" are followed.
		if (!music) {
			GameObject musicPlaying = GameObject.Find ("Music");
			if (musicPlaying) {
				music = GameObject.Find ("Music").GetComponent<AudioSource>();
			}
		}

		if (music) {
			music.volume = masterVolume * musicVolume;
		}
	}

	// Update is called once per frame
	void Update () {
		// This requires OptionsCanvasManager.instance to exist, because it is dereferenced every
		// frame.
		musicVolume = OptionsCanvasManager.instance.musicVolumeCopy;
		effectsVolume = OptionsCanvasManager.instance.effectsVolumeCopy;
		masterVolume = OptionsCanvasManager.instance.masterVolumeCopy;
		Start ();
	}

	public void SaveToPlayerPrefs ()
	{
		PlayerPrefs.SetFloat ("MusicVolume", musicVolume);
		PlayerPrefs.SetFloat ("EffectsVolume", effectsVolume);
		PlayerPrefs.SetFloat ("MasterVolume", masterVolume);

		PlayerPrefs.Save ();
	}

	public void ReadFromPlayerPrefs ()
	{
		musicVolume = PlayerPrefs.HasKey ("MusicVolume") ? PlayerPrefs.GetFloat ("MusicVolume") : 1f;
		effectsVolume = PlayerPrefs.HasKey ("EffectsVolume") ? PlayerPrefs.GetFloat ("EffectsVolume") : 0.5f;
		masterVolume = PlayerPrefs.HasKey ("MasterVolume") ? PlayerPrefs.GetFloat ("MasterVolume") : 1f;

	}

}
