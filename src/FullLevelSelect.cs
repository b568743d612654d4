/*
 * Builds the level select screen. On first run, Awake seeds PlayerPrefs with an initialize flag, a
 * highestUnlock of 0 and a zero star count for each night. Start then spawns one room object per
 * Room: it places and scales the object, sets its background texture, and hands the night names
 * and room name to its RoomSelect.
 */
using UnityEngine;

public class FullLevelSelect : MonoBehaviour
{
    public const bool unlockAllLevels = false;

    public Room[] rooms;
    public GameObject roomObject;
    public Font textFont;

    public float roomSize = 1.0f;
    public GameObject lockIcon;
    public GameObject starBackground;
    public GameObject fullStar;
    public GameObject emptyStar;

    void Awake()
    {
        // The initialize flag makes this seeding run once per install, so rooms or nights added
        // later get no star key from here.
        if (!PlayerPrefs.HasKey("initialize"))
        {
            PlayerPrefs.SetInt("initialize", 1);
            if (!PlayerPrefs.HasKey("highestUnlock"))
            {
                PlayerPrefs.SetInt("highestUnlock", 0);
            }

            foreach (Room r in rooms)
            {
                for (int i = 0; i < r.nightNames.Length; i++)
                {
                    // Example: the second night of a room named Attic gives the key
                    // AtticNight2stars.
                    string levelOption = r.roomName + "Night" + (i + 1);
                    if (!PlayerPrefs.HasKey(levelOption + "stars"))
                    {
                        PlayerPrefs.SetInt(levelOption + "stars", 0);
                    }
                }
            }

            PlayerPrefs.Save();
        }
    }

	void Start()
    {
        foreach (Room r in rooms)
        {
            GameObject go = Instantiate(roomObject, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = r.position;
            go.transform.localScale = new Vector3(roomSize, roomSize, roomSize);
            go.GetComponent<Renderer>().material.mainTexture = r.background;
            go.GetComponent<RoomSelect>().levelNames = r.nightNames;
            go.GetComponent<RoomSelect>().roomName = r.roomName;
        }
	}

    void Update()
    {
    }

    /// <summary>
    /// Inspector context-menu item that wipes every PlayerPrefs key, saved progress included.
    /// </summary>
    [ContextMenu("Delete All PlayerPrefs Keys")]
    private void DeletePlayerPrefsKeys()
    {
        PlayerPrefs.DeleteAll();
    }
}
