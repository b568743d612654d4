/*
 * Runs an IMGUI night picker. While RoomSelection reports room 1, Update shows only the preview
 * object for the current night; otherwise it hides all of them. It then rescales the chosen
 * preview's GUITexture against the screen. OnGUI draws the room title and a night button that
 * unlocks from the previous night's saved flag. It also draws arrows that move night between 1 and
 * 6 and buttons that go to build index 0 or 2. Start must find all seven objects, because Update
 * and OnGUI use them without null checks.
 */
using UnityEngine;

public class NightSelection : MonoBehaviour {

	public GUITexture roomScreenshot;

	public GUISkin terrorskin;

	public Texture nextIcon, previousIcon, lockIcon, unlockIcon;

	public GameObject roomSelection;
	public GameObject CaseyRoomNight1;
	public GameObject CaseyRoomNight2;
	public GameObject CaseyRoomNight3;
	public GameObject CaseyRoomNight4;
	public GameObject CaseyRoomNight5;
	public GameObject CaseyRoomNight6;

	public int night;

	float scaleFactor;

	// Use this for initialization
	void Start () {

		// GameObject.Find returns only active objects, so these must be active when the scene
		// starts. Update deactivates them afterwards.
		roomSelection = GameObject.Find("Room Selection");
		CaseyRoomNight1 = GameObject.Find("CaseyRoomNight1");
		CaseyRoomNight2 = GameObject.Find("CaseyRoomNight2");
		CaseyRoomNight3 = GameObject.Find("CaseyRoomNight3");
		CaseyRoomNight4 = GameObject.Find("CaseyRoomNight4");
		CaseyRoomNight5 = GameObject.Find("CaseyRoomNight5");
		CaseyRoomNight6 = GameObject.Find("CaseyRoomNight6");
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each branch turns on one preview and turns off the other five, so at most one shows. A
		// night outside 1–6 leaves roomScreenshot as it was.
		if (roomSelection.GetComponent<RoomSelection> ().roomNumber == 1) {

			if (night == 1) {
				CaseyRoomNight1.SetActive (true);
				CaseyRoomNight2.SetActive (false);
				CaseyRoomNight3.SetActive (false);
				CaseyRoomNight4.SetActive (false);
				CaseyRoomNight5.SetActive (false);
				CaseyRoomNight6.SetActive (false);
				roomScreenshot = CaseyRoomNight1.GetComponent<GUITexture> ();
			} else if (night == 2) {

					CaseyRoomNight2.SetActive (true);
					CaseyRoomNight1.SetActive (false);
					CaseyRoomNight3.SetActive (false);
					CaseyRoomNight4.SetActive (false);
					CaseyRoomNight5.SetActive (false);
					CaseyRoomNight6.SetActive (false);
					roomScreenshot = CaseyRoomNight2.GetComponent<GUITexture> ();
	
			
			} else if (night == 3) 
			{
				CaseyRoomNight3.SetActive(true);
				CaseyRoomNight1.SetActive(false);
				CaseyRoomNight2.SetActive(false);
				CaseyRoomNight4.SetActive(false);
				CaseyRoomNight5.SetActive(false);
				CaseyRoomNight6.SetActive(false);
				roomScreenshot = CaseyRoomNight3.GetComponent<GUITexture> ();
			}
			else if (night == 4) 
			{
				CaseyRoomNight4.SetActive(true);
				CaseyRoomNight1.SetActive(false);
				CaseyRoomNight2.SetActive(false);
				CaseyRoomNight3.SetActive(false);
				CaseyRoomNight5.SetActive(false);
				CaseyRoomNight6.SetActive(false);
				roomScreenshot = CaseyRoomNight4.GetComponent<GUITexture> ();
			}
			else if (night == 5) 
			{
				CaseyRoomNight5.SetActive(true);
				CaseyRoomNight1.SetActive(false);
				CaseyRoomNight2.SetActive(false);
				CaseyRoomNight3.SetActive(false);
				CaseyRoomNight4.SetActive(false);
				CaseyRoomNight6.SetActive(false);
				roomScreenshot = CaseyRoomNight5.GetComponent<GUITexture> ();
			}
			else if (night == 6) 
			{
				CaseyRoomNight6.SetActive(true);
				CaseyRoomNight1.SetActive(false);
				CaseyRoomNight2.SetActive(false);
				CaseyRoomNight3.SetActive(false);
				CaseyRoomNight4.SetActive(false);
				CaseyRoomNight5.SetActive(false);
				roomScreenshot = CaseyRoomNight6.GetComponent<GUITexture> ();
			}
		}
		else 
		{
			roomScreenshot = null;
			CaseyRoomNight1.SetActive (false);
			CaseyRoomNight2.SetActive (false);
			CaseyRoomNight3.SetActive (false);
			CaseyRoomNight4.SetActive (false);
			CaseyRoomNight5.SetActive (false);
			CaseyRoomNight6.SetActive (false);
		}

		if(roomScreenshot)
		{
			// The inset grows or shrinks to cover at least half the screen on both axes and is
			// centered on the texture's position. On a 1920×1080 screen with an 800×600 inset,
			// max(1.2, 0.9) gives 1.2, so the result is 960×720 at (−480, −360). On the next frame
			// the factor is max(1.0, 0.75) = 1, so the size stays put.
			scaleFactor = Mathf.Max(Screen.width / roomScreenshot.pixelInset.width / 2, Screen.height / roomScreenshot.pixelInset.height / 2);
			float width = roomScreenshot.pixelInset.width * scaleFactor;
			float height = roomScreenshot.pixelInset.height * scaleFactor;
			roomScreenshot.pixelInset = new Rect(-width /2, -height /2, width, height);

		}
	}

	void OnGUI () {

		GUI.skin = terrorskin;

		if (roomSelection.GetComponent<RoomSelection>().roomNumber == 1)
			GUI.Label(new Rect(Screen.width * 0.1f,30, Screen.width * 0.5f,0.1f*Screen.height), "Casey's Room");
		else if (roomSelection.GetComponent<RoomSelection>().roomNumber == 2)
			GUI.Label(new Rect(Screen.width * 0.1f,30, Screen.width * 0.5f,0.1f*Screen.height), "Room 2");
		else if (roomSelection.GetComponent<RoomSelection>().roomNumber == 3)
			GUI.Label(new Rect(Screen.width * 0.1f,30, Screen.width * 0.5f,0.1f*Screen.height), "Room 3");
		else if (roomSelection.GetComponent<RoomSelection>().roomNumber == 4)
			GUI.Label(new Rect(Screen.width * 0.1f,30, Screen.width * 0.5f,0.1f*Screen.height), "Room 4");
		else if (roomSelection.GetComponent<RoomSelection>().roomNumber == 5)
			GUI.Label(new Rect(Screen.width * 0.1f,30, Screen.width * 0.5f,0.1f*Screen.height), "Room 5");


		// Night buttons exist only for room 1. Night 1 always loads build index night + 2. Later
		// nights need the key night N−1 to equal 1, so night 3 checks night 2 and then loads index
		// 5.
		if (roomSelection.GetComponent<RoomSelection>().roomNumber == 1) {
			if (night == 1)
			{
				if (GUI.Button(new Rect(Screen.width * 0.6f,0, 0.3f*Screen.width, 0.2f*Screen.height),"Night "+night))
				{
					Application.LoadLevel(night+2);
				}
			}
			else 
			{
				if(PlayerPrefs.GetInt("night " + (night - 1)) ==1)
				{
					if(GUI.Button(new Rect(Screen.width * 0.6f,0, 0.3f*Screen.width, 0.2f*Screen.height),"Night "+night))
					{
						print ("the night before is complete!");
						Application.LoadLevel(night+2);
					}
				}
				else
				{
					// A locked night draws the lock as a centered square one sixth of the screen
					// width wide. Its button still draws but only logs.
					GUI.Label(new Rect(Screen.width/2-Screen.width/12,Screen.height/2-Screen.width/12,Screen.width/6,Screen.width/6), lockIcon);

					if(GUI.Button(new Rect(Screen.width * 0.6f,0, 0.3f*Screen.width, 0.2f*Screen.height),"Night "+night))
					{
						print ("the night before is NOT complete!");
					}

				}
			}
			
		}

		// The outer test hides an arrow at either end, and the inner test limits the step, so
		// night stays within 1–6.
		if (night < 6)
			if (GUI.Button (new Rect (Screen.width * 0.77f, Screen.height * 0.4f, 0.2f * Screen.width, 0.2f * Screen.height), nextIcon)) {
							if (night <= 5) {
									night++;
							}
			}

		if (night > 1)
			if (GUI.Button (new Rect (Screen.width * 0.03f, Screen.height * 0.4f, 0.2f * Screen.width, 0.2f * Screen.height), previousIcon)) {
					if (night > 1) {
							night--;
					}
			}

		// Main Menu loads build index 0, and Room Select below it loads index 2.
		if (GUI.Button(new Rect(Screen.width * 0.1f,Screen.height * 0.85f, 0.4f*Screen.width, 0.1f*Screen.height),"Main Menu"))
		{
			Application.LoadLevel(0);
		}

		if (GUI.Button(new Rect(Screen.width * 0.5f,Screen.height * 0.85f, 0.4f*Screen.width, 0.1f*Screen.height),"Room Select"))
						{
								Application.LoadLevel (2);
						}
	}
}
