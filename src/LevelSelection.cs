/*
 * Seeds saved keys "Room 1" to "Room N" with 0, or with 1 when unlockAllLevels is set, and always
 * unlocks "Room 1", then draws a centred button menu that loads scenes. In the editor the keys are
 * overwritten on every start. In builds they are written only when absent, so earned unlocks
 * survive.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	//this scipt needs to be placed on the Level Selection screen
public int numberOfRooms = 2;
	public bool unlockAllLevels;
	
	public GUISkin terrorskin;
	
	// Use this for initialization
	void Start () {
		int tempLockVar = 0;
	if (unlockAllLevels){
		tempLockVar = 1;
	}
	
	for(int i = 0; i < numberOfRooms; i++)
	{
		if(Application.isEditor){
			PlayerPrefs.SetInt("Room " + (i+1).ToString(), tempLockVar);
		}
		else
		{
			if(!PlayerPrefs.HasKey("Room " + (i+1).ToString()))
				PlayerPrefs.SetInt("Room " + (i+1).ToString(), tempLockVar);
		}
	}
	PlayerPrefs.SetInt("Room 1", 1);
	PlayerPrefs.Save();	
}

	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		GUI.skin = terrorskin;
		// Centres the menu. On an 800-pixel-wide screen the group starts at x 100 and is 600 wide.
		GUI.BeginGroup(new Rect(Screen.width/8,Screen.height/8,Screen.width*3/4,Screen.height*3/4));
		
		GUILayout.BeginArea(new Rect(0,0,Screen.width*3/4,Screen.height*5/8)); //gui layout begin area needs to be used in conjunction with begin group
		if(GUILayout.Button("Back to Menu")){
			Application.LoadLevel(0);
			
		}
		
		for(int i = 0; i < numberOfRooms; i++)
		{
		// Only a saved value of exactly 1 adds the room's button; 0 or a missing key shows none.
		if(PlayerPrefs.GetInt("Room " + (i+1).ToString()) == 1){ //opens an additional level
		if(i == 0 && GUILayout.Button("Room 1")){
				Application.LoadLevel(5);
		}
		if (i == 1 && GUILayout.Button("Room 2")){
				Application.LoadLevel(4);
			}
		}
		}
		GUILayout.EndArea();//end the layout area
		GUI.EndGroup();//end grouping
	}
}
