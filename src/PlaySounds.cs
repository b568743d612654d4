/*
 * Holds an array of audio clips set in the inspector; Awake is empty.
 */
using UnityEngine;

public class PlaySounds : MonoBehaviour {
	
	public AudioClip[] sounds;
	
	void Awake () 
	{
	}
}
