/*
 * Keeps one persistent instance that, on Start, gets the current Android activity through
 * UnityPlayer and starts a Splunk MINT session with apiKey; if the activity is null it only logs a
 * message.
 */
using UnityEngine;

public class SplunkManager : MonoBehaviour {

	static SplunkManager instance;

	public string apiKey = "YOUR_SPLUNK_MINT_API_KEY";

	void Awake () {
		if (instance == null) {
			instance = this;
		} 

		// Duplicates are destroyed, and only the kept instance survives scene loads.
		if (instance != this) {
			Destroy (gameObject); 
		} else {
			DontDestroyOnLoad (gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		AndroidJavaObject activity;

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

			if (activity == null) {
				Debug.Log("Something is wrong here!");
			} else {
				using (AndroidJavaClass mintClass = new AndroidJavaClass("com.splunk.mint.Mint")) {
					// The activity and apiKey are passed to MINT's static initAndStartSession.
					mintClass.CallStatic("initAndStartSession", activity, apiKey);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
