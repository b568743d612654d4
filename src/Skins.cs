/*
 * Holds a skin's name plus availability and unlock flags; Update does nothing.
 */
using UnityEngine;

public class Skins : MonoBehaviour {

    public string name;
    public bool isAvailable;
    public bool isUnlocked;

    
    void Update () {
	
	}
}
