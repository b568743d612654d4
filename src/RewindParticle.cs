/*
 * Shows the image opaque and crossfades it to transparent over fadeTime, ignoring timeScale. An
 * Invoke on scaled time then disables it, so while the game is paused it stays enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class RewindParticle : MonoBehaviour {

    public Image image; 

    private Color colorToFadeTo;

    private float fadeTime = 3f;

	void Start () {
	
	}
    public void StartUp()
    {
        image.color = new Color(1f, 1f, 1f, 1f);
        image.enabled = true;
        colorToFadeTo = new Color(1f, 1f, 1f, 0f);
        image.CrossFadeColor(colorToFadeTo, fadeTime, true, true);
        Invoke("DisableImage", fadeTime);
    }

    private void DisableImage()
    {
        image.enabled = false;
    }

}
