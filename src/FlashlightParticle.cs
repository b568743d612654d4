/*
 * Flashes the image: StartUp restarts the Fade coroutine, which makes the image opaque and then
 * lowers its alpha frame by frame until it is zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlashlightParticle : MonoBehaviour {

    public Image image; // set in inspector
    private Color transparent;
    private Color visible;
    private float fadeTime = 1.5f;

	void Start () {
        transparent = new Color(1f, 1f, 1f, 0f);
        visible = new Color(1f, 1f, 1f, 1f);
	}

    public void StartUp()
    {
        StopCoroutine("Fade");
        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    { 
        Color tempColor = image.color;
        image.color = visible;

        // t grows by fixedDeltaTime / fadeTime per rendered frame, not by elapsed time. At 0.02 /
        // 1.5 that is about 0.013, so roughly 72 frames pass before t reaches 0.95 and the alpha
        // is snapped to 0.
        for(var t = 0.0f; t <= fadeTime; t += Time.fixedDeltaTime/fadeTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(1f, 0f, t));
            image.color = newColor;



            if (t >= 0.95f)
            {
                newColor = new Color(1, 1, 1, 0);
                image.color = newColor;
                break;
            }


            yield return null;
        }

        yield break;
    }
}
