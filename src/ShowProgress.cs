/*
 * Draws a centred box at the top of the screen showing the current wave out of the night's total,
 * until the night manager reports the night is over.
 */
using UnityEngine;

public class ShowProgress : MonoBehaviour 
{
	public bool showProgress;
	
	void Start () 
	{
		showProgress = true; 
	}
	
	void Update () 
	{
		if(NightManager.instance.nightOver)
		{
			showProgress = false;
		}
	}
	
	void OnGUI()
	{
		GUI.skin = FindObjectOfType<FontManager>().mainSkin;
		if(showProgress)
		{
			int waveNum = NightManager.instance.night.currentWaveIndex;
			int waveCount = NightManager.instance.night.waves.Length;
					
			// The box is 30% of the screen width and 10% of its height; wave index 2 of 5 reads
			// "Wave 3/5".
			GUI.Box(new Rect(Screen.width/2 - (Screen.width * (3f/10))/2, 0, (Screen.width * (3f/10)), (Screen.height * (10f/100))), "Wave " + (waveNum + 1) + "/" + waveCount);
		}
	}
}
