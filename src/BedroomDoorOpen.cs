/*
 * Once the night's countdown to the wave reaches zero, plays the door animation and its sound a
 * single time. Count keeps rising each frame after that, so only the first frame acts. The volume
 * is the master setting times the effects setting.
 */
using UnityEngine;

public class BedroomDoorOpen : MonoBehaviour
{
    int count;
	void Start()
    {
	    
	}
	
	void Update ()
    {
        if (NightManager.instance.night.TimeUntilWaveStarts() > 0)
            return;
        count++;
        if (count <= 1)
        {
            transform.GetComponent<Animation>().Play("BedroomDoor");
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
