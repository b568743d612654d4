/*
 * Clicking the toaster awards an achievement and plays its animation at 1.3 times real-time speed.
 * It also plays its sound at the effects volume if the sound isn't already playing.
 */
using UnityEngine;

public class Toaster : MonoBehaviour 
{
	void OnMouseUp()
	{
		foreach( AnimationState state in GetComponent<Animation>() )
		{
			// This is skipped at a time scale of 0 to avoid dividing by zero.
			if (Time.timeScale != 0)
				state.speed = 1.3f / Time.timeScale;
		}
		
		AchievementsManager.Award (AchievementsManager.DonyToast);
		transform.GetComponent<Animation>().Play();
		
		if (GetComponent<AudioSource>() && !GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().volume = OptionsManager.instance.masterVolume 
												* OptionsManager.instance.effectsVolume;
			GetComponent<AudioSource>().Play();
		}
		
		else
			Debug.LogError ("There's no audio source attached to the toaster.");
	}
}
