/*
 * Writes each room's lock state to PlayerPrefs at start, then draws an immediate-mode menu of
 * rooms with lock icons. Choosing an unlocked room stores its number, hides the room selection
 * object and shows the night selection object, set to night 1. Both objects are found by name in
 * Start, and OnGUI relies on those lookups having succeeded.
 */
using UnityEngine;

public class RoomSelection : MonoBehaviour 
{
	public bool unlockAllLevels;
	public Texture lockIcon,unlockIcon;
	public GUISkin terrorskin;
	public int numberOfRooms = 4;
	public int roomNumber;
	public GameObject nightSelection,roomSelection;
	
	private float scaleFactor;
	private float newWidth;
	private float newHeight;
		

	void Start () 
	{
		// value is the lock state written to the rooms: 1 unlocks, 0 locks.
		int value = 0;
		if(unlockAllLevels == true)
		{
			value = 1;
		}
		for(int i = 0; i < numberOfRooms; i++)
		{
			// Each pass writes at most one key, chosen by the first condition that holds. In the
			// editor, passes 0 and 1 overwrite the two named rooms and later passes overwrite
			// "Room n". In builds, a key is written only while it is missing.
			if(Application.isEditor && i == 0 || (!PlayerPrefs.HasKey("Casey's Room")))
				PlayerPrefs.SetInt("Casey's Room", value);
			else if(Application.isEditor && i == 1 || (!PlayerPrefs.HasKey("Living Room")))
				PlayerPrefs.SetInt("Living Room", value);
			else if((!Application.isEditor) && (PlayerPrefs.HasKey("Room " + (i+1))))
			{
			}
			else
				PlayerPrefs.SetInt("Room " + (i + 1), value);
		}
		
			// Casey's Room is always unlocked, whatever value was written above.
			PlayerPrefs.SetInt("Casey's Room", 1);
		PlayerPrefs.Save();
		roomSelection = GameObject.Find("Room Selection");
		roomSelection.SetActive(true);
		nightSelection = GameObject.Find("Night Selection");
		nightSelection.SetActive(false);
	}
	

	void Update () 
	{
	
	}
	 void OnGUI()
    {
		GUI.skin = terrorskin;
		// The group covers the middle three quarters of the screen, and the layout buttons stack
		// inside an area half the screen wide.
		GUI.BeginGroup(new Rect(Screen.width/8,Screen.height/8,Screen.width*3/4,Screen.height*3/4));
		
		GUILayout.BeginArea(new Rect(0,0,Screen.width/2,(Screen.height*5/8)));
		
		if(GUILayout.Button("Back to Menu"))
		{
			Application.LoadLevel (0);
		}
		
		for(int i = 0; i < numberOfRooms; i++)
		{
			if(i == 0)
			{
				// Casey's Room draws no button at all unless its key is 1.
				if(PlayerPrefs.GetInt("Casey's Room") == 1)
				{
					GUI.Label(new Rect(Screen.width/2,0*Screen.height/16+50, 70, 70), unlockIcon);
					if(GUILayout.Button("Casey's Room"))
					{
						roomNumber = 1;
						roomSelection.SetActive(false);
						nightSelection.SetActive(true);
						nightSelection.GetComponent<NightSelection>().night = 1;
					}
				}
			}
			   
			if(i == 1)
			{
				if(PlayerPrefs.GetInt("Living Room") == 1)
				{
					GUI.Label(new Rect(0.63f*Screen.width,(i+1) * 0.12f*Screen.height,60,60), unlockIcon);
				}
				else
				{
					GUI.Label(new Rect(0.63f*Screen.width,(i+1) * 0.12f*Screen.height,60,60), lockIcon);
				}
				
			    // The button is drawn even while locked, but a click only acts once the key is 1.
			    if(GUILayout.Button("Living Room") && PlayerPrefs.GetInt("Living Room") == 1 )
			    {
					roomNumber = i+1;
					roomSelection.SetActive(false);
					nightSelection.SetActive(true);
					nightSelection.GetComponent<NightSelection>().night = 1;
			    }
			}
			
			if(i > 1)
			{
			    if(PlayerPrefs.GetInt("Room " + (i+1)) == 1)
			    {
			     	GUI.Label(new Rect(0.63f*Screen.width,(i+1) * 0.12f*Screen.height,60,60), unlockIcon);
			    }
			    else
			    {
			     	GUI.Label(new Rect(0.63f*Screen.width,(i+1) * 0.12f*Screen.height,60,60), lockIcon);
			    }
			   
			    if(GUILayout.Button("Room "+ (i+1)))
			    {
			     if(PlayerPrefs.GetInt("Room " + (i+1)) == 1)
			     {
			     roomNumber = i+1;
			     roomSelection.SetActive(false);
			     nightSelection.SetActive(true);
			     nightSelection.GetComponent<NightSelection>().night = 1;
			     }
			    
			    }
			}
		}
		
		GUILayout.EndArea();
		
		GUI.EndGroup();
    }
}
