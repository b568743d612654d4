/*
 * Drives a single level-select screen that shows one room at a time and rebuilds its panel when a
 * room is chosen. Start caches the panel's texts, star images and play buttons by name, fills the
 * coin and total-star counters, and shows the tutorial layout. UpdateLevelCanvas, given a room
 * number from 0 to 6, sets roomName and its neighbours, switches between the tutorial and
 * three-round layouts, colours stars and locks play buttons from PlayerPrefs scores. The load
 * methods read roomName, previousRoomName and devMode, so they act on the room last passed to
 * UpdateLevelCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectNew : MonoBehaviour 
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

	/// <summary>
	/// roomTitles, roomDescriptions and bossNames share the room-number index of UpdateLevelCanvas:
	/// 0 is the tutorial and 1 to 6 run from Bedroom to Garage; the last two arrays are filled in
	/// Start.
	/// </summary>
	private string[] roomTitles = new string[] {"Tutorial", "Bedroom Baddies", "Monster's Den", "Late-night Snack", "Creatures Below", "Attic", "Garage"};
	private string[] roomDescriptions = new string[7];
	private string[] bossNames = new string[7];


	private Text canvasRoomTitle;
	private Text canvasRoomNumber;

	private Text Round1;
	private Text Round2;
	private Text Round3;
	private Text RoundTutorial;
	
	private Image Round1Star1;
	private Image Round1Star2;
	private Image Round1Star3;
	private Image Round2Star1;
	private Image Round2Star2;
	private Image Round2Star3;
	private Image Round3Star1;
	private Image Round3Star2;
	private Image Round3Star3;
	private Image RoundTutorial1;
	private Image RoundTutorial2;
	private Image RoundTutorial3;

	private GameObject PlayButton1;
	private GameObject PlayButton2;
	private GameObject PlayButton3;
	private GameObject PlayButtonTutorial;

	private Text totalStars;

	private Text bossName;
	private Text roomDescription;

	private Text coinCount;

	// Use this for initialization
	void Start () 
	{

		coinCount = GameObject.Find ("Coin Count").GetComponent<Text> ();
		// The coin balance is read once here and is not refreshed elsewhere in this class.
		coinCount.text = Unibiller.GetCurrencyBalance ("Gold Coin").ToString ();

		totalStars = GameObject.Find ("Star Text").GetComponent<Text> ();
		// StarsUnlocked reads 19 score keys (the tutorial plus six rooms of three rounds), and
		// each round shows three stars, giving 19 × 3 = 57.
		totalStars.text = StarsUnlocked().ToString() + "/57";

		bossNames[0] = "Tutorial";
		roomDescriptions[0] = "This room is to get you acquianted with the game.  Focus on creating a maze and fortifying defefnses strong enough to protect Casey from those baddies!";

		bossNames[1] = "Coat Man";
		roomDescriptions[1] = "Remember those odd nights where you thought something was in your closet? There was.";

		bossNames[2] = "Wraith";
		roomDescriptions[2] = "Protect Casey in the Living Room!  Just make sure you don't stay up too late watching T.V.";

		bossNames[3] = "Chef";
		roomDescriptions[3] = "Looks like Casey is trapped trying to grab a late-night snack.  Beware of the monsters coming in three directions and the Angry Chef!";

		bossNames[4] = "Rat";
		roomDescriptions[4] = "Rats are gross";

		bossNames[5] = "Attic Boss";
		roomDescriptions[5] = "In the attic doing things...  Just trying on old Halloween costumes and such!";

		bossNames[6] = "Garage";
		roomDescriptions[6] = "Maybe Casey is just hallucinating due to the carbon dioxide fumes emanating from the car?";


		bossName = GameObject.Find ("Boss Name Text").GetComponent<Text>();
		bossName.text = bossNames [0];

		roomDescription = GameObject.Find ("Boss Text").GetComponent<Text> ();
		roomDescription.text = roomDescriptions [0];
		canvasRoomTitle = GameObject.Find ("Room Name").GetComponent<Text>();
		canvasRoomNumber = GameObject.Find ("Level Number").GetComponent<Text>();

		Round1 = GameObject.Find ("Round 1").GetComponent<Text>();
		Round2 = GameObject.Find ("Round 2").GetComponent<Text>();
		Round3 = GameObject.Find ("Round 3").GetComponent<Text>();
		RoundTutorial = GameObject.Find ("Round Tutorial").GetComponent<Text>();
		
		Round1Star1 = GameObject.Find ("Round 1 Star 1").GetComponent<Image>();
		Round1Star2 = GameObject.Find ("Round 1 Star 2").GetComponent<Image>();
		Round1Star3 = GameObject.Find ("Round 1 Star 3").GetComponent<Image>();

		Round2Star1 = GameObject.Find ("Round 2 Star 1").GetComponent<Image>();
		Round2Star2 = GameObject.Find ("Round 2 Star 2").GetComponent<Image>();
		Round2Star3 = GameObject.Find ("Round 2 Star 3").GetComponent<Image>();

		Round3Star1 = GameObject.Find ("Round 3 Star 1").GetComponent<Image>();
		Round3Star2 = GameObject.Find ("Round 3 Star 2").GetComponent<Image>();
		Round3Star3 = GameObject.Find ("Round 3 Star 3").GetComponent<Image>();

		RoundTutorial1 = GameObject.Find ("Round Tutorial Star 1").GetComponent<Image>();
		RoundTutorial2 = GameObject.Find ("Round Tutorial Star 2").GetComponent<Image>();
		RoundTutorial3 = GameObject.Find ("Round Tutorial Star 3").GetComponent<Image>();

		PlayButton1 = GameObject.Find ("Play Button 1");
		PlayButton2 = GameObject.Find ("Play Button 2");
		PlayButton3 = GameObject.Find ("Play Button 3");
		PlayButtonTutorial = GameObject.Find ("Play Button Tutorial");

		// DisableRooms uses every reference cached above, so it must come after the lookups; it
		// matches the tutorial texts already set.
		DisableRooms ();

		// Tutorial stars are coloured only here in this class: a score of 2 gives stars 1 and 2
		// spriteArray[1] and star 3 spriteArray[0].
		starScore = PlayerPrefs.GetInt ("BedroomTutorialstars");
		for(int i = 0; i < 3; i++)
		{
			if(starScore > i)
			{
				GameObject.Find ("Round Tutorial Star "+ (i+1).ToString ()).GetComponent<Image>().sprite = spriteArray[1];
			}
			else
			{
				GameObject.Find ("Round Tutorial Star "+ (i+1).ToString ()).GetComponent<Image>().sprite = spriteArray[0];
			}
		}

		// unlockAllLevels is cleared regardless of its Inspector value; devMode is computed again
		// in UpdateLevelCanvas so a change saved later is picked up.
		unlockAllLevels = false;

		devMode = (PlayerPrefs.GetInt ("highestUnlock") == int.MaxValue);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Rebuilds the panel for one room. A roomNumber outside 0 to 6 leaves the room names unchanged
	/// and then throws at the bossNames lookup, since the arrays hold seven entries.
	/// </summary>
	public void UpdateLevelCanvas(int roomNumber)
	{
		devMode = (PlayerPrefs.GetInt ("highestUnlock") == int.MaxValue);

		// These names are the PlayerPrefs key prefixes and the unlock chain; the tutorial has no
		// previous room and the Garage no next one, so those fields become null.
		if(roomNumber == 0)
		{
			roomName = "Tutorial";
			nextRoomName = "Bedroom";
			previousRoomName = null;
		}
		else if(roomNumber == 1)
		{
			roomName = "Bedroom";
			nextRoomName = "LivingRoom";
			previousRoomName = "Tutorial";
		}
		else if(roomNumber == 2)
		{
			roomName = "LivingRoom";
			nextRoomName = "Kitchen";
			previousRoomName = "Bedroom";
		}
		else if(roomNumber == 3)
		{
			roomName = "Kitchen";
			nextRoomName = "Basement";
			previousRoomName = "LivingRoom";
		}
		else if(roomNumber == 4)
		{
			roomName = "Basement";
			nextRoomName = "attic";
			previousRoomName = "Kitchen";
		}
		else if(roomNumber == 5)
		{
			// The prefix is lowercase attic, the same spelling StarsUnlocked uses for its keys.
			roomName = "attic";
			nextRoomName = "Garage";
			previousRoomName = "Basement";
		}
		else if(roomNumber == 6)
		{
			roomName = "Garage";
			nextRoomName = null;
			previousRoomName = "attic";
		}

		if (roomNumber == 0)
		{
			DisableRooms();
		}
		else
		{
			EnabledRooms();
		}

		bossName.text = bossNames [roomNumber];
		roomDescription.text = roomDescriptions [roomNumber];

		canvasRoomTitle.text = roomTitles[roomNumber];
		// Level numbers are one-based: room 0 shows Level 1, room 6 shows Level 7.
		canvasRoomNumber.text = "Level "+ (roomNumber+1).ToString();

		// For the tutorial only the score is read; its stars were coloured in Start and its play
		// button's text and state are not touched here.
		if(roomName == "Tutorial")
		{
			starScore = PlayerPrefs.GetInt ("BedroomTutorialstars");
		}
		else
		{
			for (int i = 0; i < 3; i++) 
			{
				if (roomName == "Bedroom") {
					starScore = PlayerPrefs.GetInt (roomName + "Night" + (i+1).ToString () + "stars");
				} else {
					starScore = PlayerPrefs.GetInt (roomName + (i+1).ToString () + "stars");
				}

				// Star j of round i is lit when the round's score exceeds j, so a score of 1
				// lights star 1 and leaves stars 2 and 3 empty.
				for (int j = 0; j < 3; j++) 
				{
					if(starScore > j)
					{
						GameObject.Find ("Round "+ (i+1).ToString () + " Star "+ (j+1).ToString ()).GetComponent<Image>().sprite = spriteArray[1];
					}
					else
					{
						GameObject.Find ("Round "+ (i+1).ToString () + " Star "+ (j+1).ToString ()).GetComponent<Image>().sprite = spriteArray[0];
					}
				}
				// starScore is reused for the unlock test: round 1 depends on the previous level
				// (the tutorial for Bedroom, the previous room's third round otherwise), rounds 2
				// and 3 on this room's round i; Kitchen round 3 (i = 2) reads Kitchen2stars.
				if (i == 0) 
				{
					if (roomName == "Bedroom") {
						starScore = PlayerPrefs.GetInt (roomName + "Tutorialstars");
					} else if (roomName == "LivingRoom") {
						// Bedroom is the room before LivingRoom and its keys contain Night, hence
						// this key form.
						starScore = PlayerPrefs.GetInt (previousRoomName + "Night3stars");
						
					} else {
						starScore = PlayerPrefs.GetInt (previousRoomName + "3stars");					
					}
				}
				else 
				{
					if (roomName == "Bedroom") 
					{
						starScore = PlayerPrefs.GetInt (roomName + "Night"+ i.ToString () + "stars");
					}
					else
					{
						starScore = PlayerPrefs.GetInt (roomName+ i.ToString () + "stars");
					}
				}

				// With a star on the prerequisite, or in developer mode, the button reads Play!
				// and accepts clicks; otherwise it reads Locked! and is made non-interactable.
				if(starScore > 0 || devMode)
				{
					string buttonPath = "Play Button "+ (i+1).ToString ();
					GameObject.Find (buttonPath).GetComponentInChildren<Text>().text = "Play!";
					GameObject.Find (buttonPath).GetComponent<Button> ().interactable = true;
				}
				else
				{
					string buttonPath = "Play Button "+ (i+1).ToString ();
					GameObject.Find (buttonPath).GetComponentInChildren<Text>().text = "Locked!";
					GameObject.Find (buttonPath).GetComponent<Button> ().interactable = false;
					
				}
			}
		}

	}
	
	public void LoadTutorial()
	{
		Application.LoadLevel ("BedroomTutorial");
	}
	
	/// <summary>
	/// Repeats the prerequisites behind the button states, plus unlockAllLevels; a failed check
	/// leaves the scene unchanged.
	/// </summary>
	public void LoadNight1()
	{
		if (roomName == "Bedroom") {
			previousStarScore = PlayerPrefs.GetInt (roomName + "Tutorialstars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
				Application.LoadLevel (roomName + "Night1");
			}
		} else if (roomName == "LivingRoom") {
			previousStarScore = PlayerPrefs.GetInt (previousRoomName + "Night3stars");
			if (previousStarScore > 0 || devMode || unlockAllLevels) {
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
	/// <summary>
	/// Night 2 needs a star on night 1 of the same room, read in that room's own key format.
	/// </summary>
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
		// Loads by build index 0 rather than by scene name.
		Application.LoadLevel (0);
	}

	public void LoadStore()
	{
		Application.LoadLevel ("Store");
	}

	/// <summary>
	/// Shows only the tutorial row (label, three stars and play button) and hides all three round
	/// rows; EnabledRooms is its exact inverse.
	/// </summary>
	private void DisableRooms()
	{
		Round1.enabled = false;
		Round2.enabled = false;
		Round3.enabled = false;
		RoundTutorial.enabled = true;
		
		Round1Star1.enabled = false;
		Round1Star2.enabled = false;
		Round1Star3.enabled = false;
		Round2Star1.enabled = false;
		Round2Star2.enabled = false;
		Round2Star3.enabled = false;
		Round3Star1.enabled = false;
		Round3Star2.enabled = false;
		Round3Star3.enabled = false;
		RoundTutorial1.enabled = true;
		RoundTutorial2.enabled = true;
		RoundTutorial3.enabled = true;
		
		PlayButton1.SetActive (false);
		PlayButton2.SetActive (false);
		PlayButton3.SetActive (false);
		PlayButtonTutorial.SetActive (true);
	}
	private void EnabledRooms()
	{
		Round1.enabled = true;
		Round2.enabled = true;
		Round3.enabled = true;
		RoundTutorial.enabled = false;
		
		Round1Star1.enabled = true;
		Round1Star2.enabled = true;
		Round1Star3.enabled = true;
		Round2Star1.enabled = true;
		Round2Star2.enabled = true;
		Round2Star3.enabled = true;
		Round3Star1.enabled = true;
		Round3Star2.enabled = true;
		Round3Star3.enabled = true;
		RoundTutorial1.enabled = false;
		RoundTutorial2.enabled = false;
		RoundTutorial3.enabled = false;
		
		PlayButton1.SetActive (true);
		PlayButton2.SetActive (true);
		PlayButton3.SetActive (true);
		PlayButtonTutorial.SetActive (false);
	}

	/// <summary>
	/// Sums saved stars from fixed key names, independent of roomName: the tutorial, BedroomNight1
	/// to 3, and rounds 1 to 3 of LivingRoom, Kitchen, Basement, attic and Garage. Keys never saved
	/// add 0, the GetInt default.
	/// </summary>
	private int StarsUnlocked()
	{
		int returnValue = 0;
		returnValue += PlayerPrefs.GetInt ("BedroomTutorialstars");
		for(int i = 0; i < 3; i++)
		{
			returnValue += PlayerPrefs.GetInt ("BedroomNight" + (i+1).ToString () + "stars");
		}
		for(int i = 0; i < 3; i++)
		{
			returnValue += PlayerPrefs.GetInt ("LivingRoom" + (i+1).ToString () + "stars");
		}
		for(int i = 0; i < 3; i++)
		{
			returnValue += PlayerPrefs.GetInt ("Kitchen" + (i+1).ToString () + "stars");
		}
		for(int i = 0; i < 3; i++)
		{
			returnValue += PlayerPrefs.GetInt ("Basement" + (i+1).ToString () + "stars");
		}
		for(int i = 0; i < 3; i++)
		{
			returnValue += PlayerPrefs.GetInt ("attic" + (i+1).ToString () + "stars");
		}
		for(int i = 0; i < 3; i++)
		{
			returnValue += PlayerPrefs.GetInt ("Garage" + (i+1).ToString () + "stars");
		}
		return returnValue;
	}
}
