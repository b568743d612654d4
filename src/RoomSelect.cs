/*
 * Builds a room's selection panel at start. First comes a title label picked from roomName, then
 * one night button per entry in levelNames. The buttons form a vertical list in the original UI
 * and a horizontal layout otherwise. Each button's NightSelect gets a night number: the four-level
 * layout numbers nights from 0 and raises the first button above the other three, while other
 * counts number from 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomSelect : MonoBehaviour 
{
	public string roomName;
	public string[] levelNames;
	public GameObject nightSelectPrefab, textPrefab;
	public bool originalUI;
	public bool forShow = false;
	public GameObject newNightSelectPrefab;

	void Start () 
	{
		GameObject text = Instantiate (textPrefab, transform.position, Quaternion.identity) as GameObject;
		text.transform.parent = transform;
		text.transform.localPosition = new Vector3 (0, 0.35f, -0.2f);
		
		// Any room name other than the three checked gets the fallback title.
		if(roomName == "Bedroom")
		{
			text.GetComponent<TextMesh>().text = "Bedroom Baddies";
		}
		else if(roomName == "LivingRoom")
		{
			text.GetComponent<TextMesh>().text = "Monsters' Den";
		}
		else if(roomName == "Kitchen")
		{
			text.GetComponent<TextMesh>().text = "Latenight Snack";
		}
		else
		{
			text.GetComponent<TextMesh>().text = "Creatures Below";
		}
		
		text.transform.localScale = new Vector3 (0.02f, 0.02f, 0.02f);
		
		if(originalUI)
		{
			for(int i = 0; i < levelNames.Length; i++)
			{
				GameObject selectButton = Instantiate (nightSelectPrefab, transform.position + new Vector3 (0, -0.2f*i, 0), Quaternion.LookRotation (transform.forward)) as GameObject;
				selectButton.transform.parent = transform;
				selectButton.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
				// Buttons step down 0.15 from 0.35, so night 3 (i = 2) sits at 0.05.
				selectButton.transform.localPosition = new Vector3 (0, -0.15f * i + 0.35f, -0.05f);
				TextMesh mesh = selectButton.GetComponent<TextMesh>();
				// Needs a FullLevelSelect in the scene to supply the font.
				mesh.font = FindObjectOfType<FullLevelSelect> ().textFont;
				mesh.text = "Night " + (i+1);
				
				selectButton.GetComponent<NightSelect>().nightNumber = i + 1;
			}
		}
		
		else
		{
			if(levelNames.Length == 4)
			{
				for(int i = 0; i < levelNames.Length; i++)
				{
					GameObject selectButton = Instantiate (newNightSelectPrefab, transform.position + new Vector3 (0.1f, 0, 0), Quaternion.LookRotation (transform.forward)) as GameObject;
					selectButton.GetComponent<NightSelect>().nightNumber = i;
					
					selectButton.transform.parent = transform;
					selectButton.transform.localScale = new Vector3 (0.2f, 0.3f, 0.2f);
					if(i == 0)
					{
						selectButton.transform.localPosition = new Vector3 (0.3f*i, 0.12f, -0.05f);
					}
					else
					{
						// Buttons 1 to 3 sit in a row at x = -0.3, 0 and 0.3, below the first.
						selectButton.transform.localPosition = new Vector3 (-0.6f + 0.3f*i, -0.2f, -0.05f);
					}
				}
			}
			else
			{
				for(int i = 0; i < levelNames.Length; i++)
				{
					GameObject selectButton = Instantiate (newNightSelectPrefab, transform.position + new Vector3 (0.1f, 0, 0), Quaternion.LookRotation (transform.forward)) as GameObject;
					selectButton.GetComponent<NightSelect>().nightNumber = i + 1;
					
					selectButton.transform.parent = transform;
					selectButton.transform.localScale = new Vector3 (0.2f, 0.3f, 0.2f);
					// With three levels, the buttons sit at x = -0.3, 0 and 0.3 in a single row.
					selectButton.transform.localPosition = new Vector3 (-0.3f + 0.3f*i, -0, -0.05f);
				}	
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
