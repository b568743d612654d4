/*
 * Drives a night scene's lighting. Every 10 to 20 seconds a thunder flash plays animations on the
 * room light's parent, the main camera and this object, along with a random thunder clip. Rise
 * stops the flashes and blends the light, camera background, projector and vignette toward dawn
 * over about half a second. It then tells the night manager to show its end screen. Objects named
 * Main Camera and Vignette must exist.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Sunrise : MonoBehaviour 
{
	public bool flash = true;
	public Light roomLight;
	public Color endLightColor;
	public AudioClip[] thunders;

	private Color startLightColor;
	private Color startVignetteColor;
	private bool rising;
	private float riseAmount;
	private GUITexture vignette;
	
	public void Rise()
	{
		startLightColor = roomLight.color;
		rising = true;
		CancelInvoke ("Flash");
		roomLight.transform.parent.GetComponent<Animation>().Stop();
		GameObject.Find("Main Camera").GetComponent<Animation>().Stop();
		GetComponent<Animation>().Stop();
	}
	
	void Start()
	{
        transform.parent = null;
		if(flash)
			Invoke ("Flash", Random.Range (10,20));
		vignette = GameObject.Find("Vignette").GetComponent<GUITexture>();
		startVignetteColor = vignette.color;
	}
	
	public void Flash()
	{
		// Dividing by the time scale keeps the thunder at real-time speed when the game runs
		// faster, and the next interval is scaled up to match.
		roomLight.transform.parent.GetComponent<Animation>()["Thunder"].speed = 1.0f/Time.timeScale;
		roomLight.transform.parent.GetComponent<Animation>().Play();
		GameObject.Find("Main Camera").GetComponent<Animation>().Play();
		GameObject.Find("Main Camera").GetComponent<Animation>()["Thunder"].speed = 1.0f/Time.timeScale;
		GetComponent<Animation>()["Thunder"].speed = 1.0f/Time.timeScale;
		GetComponent<Animation>().Play();
		Invoke ("Flash", Random.Range (10,20) * Time.timeScale);
		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
			GetComponent<AudioSource>().clip = thunders[Random.Range (0, thunders.Length)];
			GetComponent<AudioSource>().volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
			GetComponent<AudioSource>().Play();
		}
	}
	
	void Update () 
	{
		if(rising)
		{
			// At 2 per second, riseAmount passes 1 after about half a second, after which the
			// component removes itself.
			riseAmount += Time.deltaTime * 2;
			
			if (riseAmount > 1)
			{
				NightManager.showEndGUI = true;
				NightManager.endGUITime = Time.time + 0.5f;
				Destroy (this);
			}
			
			if (flash)
			{
				GetComponent<Projector>().farClipPlane = 50;
				GetComponent<Projector>().material.color = new Color (riseAmount,riseAmount,riseAmount);
				// The projector tilts from 0 to 54 degrees as the sun rises.
				transform.localEulerAngles = new Vector3 (riseAmount * 54, -180, -180);
				roomLight.color = Color.Lerp(startLightColor,endLightColor,riseAmount);
				roomLight.intensity = 2 + riseAmount*2;
				Camera.main.backgroundColor = Color.Lerp (new Color (0,0,0), endLightColor, riseAmount);
				vignette.color = Color.Lerp (startVignetteColor, new Color(0.19140625f,0.171875f,0.109375f,0.16015625f), riseAmount);
			}
		}
		
		// Pressing T forces an immediate flash and restarts the random timer.
		if (flash && Input.GetKeyDown (KeyCode.T))
		{
			CancelInvoke ("Flash");
			Flash();
		}
	}
}
