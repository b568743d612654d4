/*
 * Adds the named scene to the current one as soon as this object wakes, keeping the objects
 * already loaded.
 */
using UnityEngine;

public class AdditiveLoadLevelOnStart : MonoBehaviour
{
    public string LevelToLoad;

    void Awake()
    {
        Application.LoadLevelAdditive( LevelToLoad );
    }

	void Start ()
    {
	    
	}
}
