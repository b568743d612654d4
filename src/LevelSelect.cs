/*
 * Drives a per-room level-select screen whose buttons and locks are scene objects found by name.
 * Start reads saved star scores from PlayerPrefs, gives each night button the sprite for its
 * score, and hides the lock over any level whose prerequisite has a star, including the next
 * room's first night. The load methods repeat the prerequisite check before leaving the scene,
 * using the devMode value that Start computes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour 
{
	public string roomName;
	public string nextRoomName;
	public string previousRoomName;
	public bool isLastRoom;
	private int previousStarScore;
	private int starScore;
	private int night;

	private bool devMode;

	public bool unlockAllLevels;

	public Sprite[] spriteArray;


	// Use this for initialization
	void Start () {
		unlockAllLevels = false;

		// A highestUnlock value of int.MaxValue marks developer mode, which opens the night 2,
		// night 3 and next-room locks without stars.
		devMode = (PlayerPrefs.GetInt ("highestUnlock") == int.MaxValue);

		if (roomName == "Bedroom") 
		{
			starScore = PlayerPrefs.GetInt (roomName + "Tutorialstars");
			if(starScore > 0)
			{
				GameObject.Find (roomName + " Night 1 Lock").SetActive (false);
			}
			Debug.Log("Tutorial Stars: " + starScore.ToString ());
			// Tutorial sprites follow the three nights' groups of four, so a tutorial score of 2
			// picks index 12 + 2 = 14.
			GameObject.Find ("Tutorial Button").GetComponent<Button>().image.sprite = spriteArray[12 + starScore];
		}

		for (int i = 0; i < 3; i++) 
		{
			night = i + 1;
			if (roomName == "Bedroom") {
				// Bedroom keys contain Night (BedroomNight2stars) while other rooms use only the
				// number (Kitchen2stars).
				starScore = PlayerPrefs.GetInt (roomName + "Night" + night.ToString () + "stars");
			} else {
				starScore = PlayerPrefs.GetInt (roomName + night.ToString () + "stars");
			}
			Debug.Log (roomName + " Night" + night.ToString () + "  Stars: " + starScore.ToString ());




			if(i == 0)
			{
				// Each night owns four consecutive sprites, one per score from 0 to 3: night 2
				// with 1 star uses index 4 + 1 = 5.
				GameObject.Find (roomName+ " Night 1").GetComponent<Button> ().image.sprite = spriteArray [(i * 4) + starScore];
				if(starScore > 0 || devMode)
				{
					GameObject.Find (roomName + " Night 2 Lock").SetActive(false);
				}
			}
			else if(i == 1)
			{
				GameObject.Find (roomName+ " Night 2").GetComponent<Button> ().image.sprite = spriteArray [(i * 4) + starScore];
				if(starScore > 0 || devMode)
				{
					GameObject.Find (roomName + " Night 3 Lock").SetActive(false);
				}
			}
			else if(i == 2)
			{
				GameObject.Find (roomName+ " Night 3").GetComponent<Button> ().image.sprite = spriteArray [(i * 4) + starScore];
				if(starScore > 0 || devMode)
				{
					if (!isLastRoom)
					{
						Debug.Log("Next Room name: "+ nextRoomName);
						// A starred third night opens the first night of nextRoomName, whose lock
						// must exist in this scene under that name.
						GameObject.Find (nextRoomName + " Night 1 Lock").SetActive (false);
					}
					
				}
			}


		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LoadTutorial()
	{
		Application.LoadLevel ("BedroomTutorial");
	}

	public void LoadNight1()
	{
		// When the prerequisite fails and neither devMode nor unlockAllLevels is set, the call
		// does nothing.
		if (roomName == "Bedroom") {
			previousStarScore = PlayerPrefs.GetInt (roomName + "Tutorialstars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				Application.LoadLevel (roomName + "Night1");
			}
		} else if (roomName == "LivingRoom") {
			// The Living Room follows the Bedroom, whose keys contain Night, so its prerequisite
			// is previousRoomName + Night3stars.
			previousStarScore = PlayerPrefs.GetInt (previousRoomName + "Night3stars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				// Apart from Bedroom night 1, which loads its scene directly, levels go through
				// towerSelector after saving the wanted level and an LS origin.
				PlayerPrefs.SetString ("CameFrom", "LS");
				PlayerPrefs.SetString ("StringLevelWanted", roomName + "1");
				PlayerPrefs.Save ();
				Application.LoadLevel ("towerSelector");
			}
		} else {
			previousStarScore = PlayerPrefs.GetInt (previousRoomName + "3stars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				PlayerPrefs.SetString ("CameFrom", "LS");
				PlayerPrefs.SetString ("StringLevelWanted", roomName + "1");
				PlayerPrefs.Save ();
				Application.LoadLevel ("towerSelector");
			}
		}
	}
	public void LoadNight2()
	{
		if (roomName == "Bedroom") {
			previousStarScore = PlayerPrefs.GetInt (roomName + "Night1stars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				PlayerPrefs.SetString ("CameFrom", "LS");
				PlayerPrefs.SetString ("StringLevelWanted", roomName + "Night2");
				PlayerPrefs.Save ();
				Application.LoadLevel ("towerSelector");
			}
		} else {
			previousStarScore = PlayerPrefs.GetInt (roomName + "1stars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				PlayerPrefs.SetString ("CameFrom", "LS");
				PlayerPrefs.SetString ("StringLevelWanted", roomName + "2");
				PlayerPrefs.Save ();
				Application.LoadLevel ("towerSelector");
			}
		}
	}
	public void LoadNight3()
	{
		if (roomName == "Bedroom") {
			previousStarScore = PlayerPrefs.GetInt (roomName + "Night2stars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				PlayerPrefs.SetString ("CameFrom", "LS");
				PlayerPrefs.SetString ("StringLevelWanted", roomName + "Night3");
				PlayerPrefs.Save ();
				Application.LoadLevel ("towerSelector");
			}
		} else {
			previousStarScore = PlayerPrefs.GetInt (roomName + "2stars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				PlayerPrefs.SetString ("CameFrom", "LS");
				PlayerPrefs.SetString ("StringLevelWanted", roomName + "3");
				PlayerPrefs.Save ();
				Application.LoadLevel ("towerSelector");
			}
		}
	}

	public void LoadMenu()
	{
		Application.LoadLevel ("Menu");
	}
}
