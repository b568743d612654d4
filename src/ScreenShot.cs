/*
 * Sets 4x anti-aliasing at start and, on each K press, saves a timestamped double-size screenshot.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

	void Start (){
		QualitySettings.antiAliasing = 4;

	}

	void Update () {
	if (Input.GetKeyDown ("k")) {

			Application.CaptureScreenshot ("MidnightTerrorsAd" + System.DateTime.Now.ToString ("yy-MM-dd-hh-mm") + ".png", 2);
			Debug.Log ("ScreenShot Take");
		}

} 
}
