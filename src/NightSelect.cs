/*
 * Sets up one night tile on the level-select screen. Start finds the parent RoomSelect and the
 * scene's FullLevelSelect and takes the scene name from the room's levelNames. It then works out a
 * running level number across all rooms and adds a lock icon if that level is beyond the saved
 * highestUnlock. Last, it picks the tile texture from the saved star count. A tap (OnMouseDown) repeats the
 * same unlock test before loading the scene named room plus night, and it depends on levelNumber,
 * which only Start sets.
 */
using UnityEngine;

public class NightSelect : MonoBehaviour {



	public int nightNumber;
	//number to mach to the room number
	public string roomName;

	private bool unlocked;
	
	private int levelNumber;
	
	//name of the level to load, needs to mach the unity level name
	public string nightName;
	
	private RoomSelect thisRoom;
	
	public Texture[] nightIcons;

	// Use this for initialization
	void Start () {

		FullLevelSelect levelSelect = GameObject.Find ("RoomSelections").GetComponent<FullLevelSelect> ();
		levelNumber = 0;

		// The tile must be a child of an object with RoomSelect, whose roomName replaces any value
		// set here.
		thisRoom = transform.parent.GetComponent<RoomSelect>();
		roomName = thisRoom.roomName;
		
		if(roomName == "Bedroom")
		{
			nightName = thisRoom.levelNames[nightNumber];
		}
		else
		{
			//There is no tutorial for these rooms so we must start at nightNumber - 1 to line them up correctly with the arrays.
			nightName = thisRoom.levelNames[nightNumber - 1];
		}

		// The counts of night names in earlier rooms are added in the order rooms[0], [1], [2]. If
		// rooms[0] holds 4 names, LivingRoom night 2 becomes 6. Any other room name falls to the
		// last branch.
		if (roomName == "Bedroom") {
			levelNumber = nightNumber;
		} else if (roomName == "LivingRoom") {
			levelNumber = levelSelect.rooms [0].nightNames.Length + nightNumber;
		} else if (roomName == "Kitchen") {
			levelNumber = levelSelect.rooms [0].nightNames.Length + levelSelect.rooms [1].nightNames.Length + nightNumber;
		} else {
			levelNumber = levelSelect.rooms [0].nightNames.Length + levelSelect.rooms [1].nightNames.Length + levelSelect.rooms [2].nightNames.Length + nightNumber;
		}
		
		if (roomName == "Bedroom") {
			if (PlayerPrefs.GetInt ("highestUnlock") < levelNumber) {
				GameObject lockIcon;
				
				Debug.Log("I'm here!");
				
				lockIcon = GameObject.Instantiate (levelSelect.lockIcon) as GameObject;
				
				// The local scale and position are set after parenting, so they place the icon in
				// the tile's corner.
				lockIcon.transform.parent = transform;
				
				lockIcon.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
				
				lockIcon.transform.localPosition = new Vector3 (-0.4f, 0.45f, -0.1f);
				
				lockIcon.transform.rotation = Quaternion.identity;
			}
		} else {
			// Rooms other than the Bedroom unlock one level earlier. With highestUnlock 5, a
			// Bedroom level 6 is locked, but a LivingRoom level 6 is not, since 5 < 5 is false.
			if (PlayerPrefs.GetInt ("highestUnlock") < levelNumber - 1) {
				GameObject lockIcon;
				
				Debug.Log("I'm here!");
				
				lockIcon = GameObject.Instantiate (levelSelect.lockIcon) as GameObject;
				
				lockIcon.transform.parent = transform;
				
				lockIcon.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
				
				lockIcon.transform.localPosition = new Vector3 (-0.4f, 0.45f, -0.1f);
				
				lockIcon.transform.rotation = Quaternion.identity;
			}			
		}
		
		Debug.Log ("highest unlock level is : " + PlayerPrefs.GetInt ("highestUnlock"));
		int stars = 0;
		
		// Bedroom reads BedroomTutorialstars for night 0 and keys like BedroomNight2stars
		// otherwise. Other rooms read keys like Kitchen2stars. A missing key reads as 0.
		if (roomName == "Bedroom") {
			if (nightNumber == 0) {
				stars = PlayerPrefs.GetInt (roomName + "Tutorialstars");
			} else {
				stars = PlayerPrefs.GetInt (roomName + "Night" + (nightNumber) + "stars");
			}
		} else {
			
			stars = PlayerPrefs.GetInt (roomName + (nightNumber) + "stars");
		}
		Debug.Log ("star score is : " +stars);
		
		// With stars, the icon index is 3 × (night + 1) + stars, so night 1 with 2 stars gives
		// nightIcons[8]. Without stars, it is nightIcons[night]. Nights outside 0–3, and night 0
		// outside the Bedroom, keep their current texture.
		if (stars > 0) {
			
			if (roomName == "Bedroom") {
				if (nightNumber == 0) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [3 + stars];
				} else if (nightNumber == 1) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [6 + stars];
				} else if (nightNumber == 2) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [9 + stars];
				} else if (nightNumber == 3) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [12 + stars];
				}
			} else {
				
				if (nightNumber == 1) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [6 + stars];
				} else if (nightNumber == 2) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [9 + stars];
				} else if (nightNumber == 3) {
					Debug.Log ("I'm here!");
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [12 + stars];
				}
			}
		} else {
			
			if (roomName == "Bedroom") {
				if (nightNumber == 0) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [0];
				} else if (nightNumber == 1) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [1];
				} else if (nightNumber == 2) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [2];
				} else if (nightNumber == 3) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [3];
				}
			} else {
				if (nightNumber == 1) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [1];
				} else if (nightNumber == 2) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [2];
				} else if (nightNumber == 3) {
					transform.GetComponent<Renderer> ().material.mainTexture = nightIcons [3];
				}
			}
		}
		
	}

	void OnMouseDown()
	{
		if(roomName == "Bedroom"){
				
			if(levelNumber <= PlayerPrefs.GetInt("highestUnlock"))
			{
				Application.LoadLevel(roomName+nightName);
			}

		}
		else
		{
			if(levelNumber - 1 <= PlayerPrefs.GetInt("highestUnlock"))
			{
				Application.LoadLevel(roomName+nightName);
			}
		}
		
	}
}
