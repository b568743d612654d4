/*
 * After 2.2 seconds, fades the conclusion texture toward clear, with the lerp factor growing 0.3
 * per second and each step starting from the current color. At 3 seconds it loads scene index 1.
 */
using UnityEngine;

public class Conclusion : MonoBehaviour {
    float time = 0.0f;
    float fadeAmount = 0.0f;
    float fadeSpeed = 0.3f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;

        if(time > 2.2)
        {
            fadeAmount += fadeSpeed * Time.deltaTime;
            GameObject.Find("conclusion").GetComponent<GUITexture>().color = Color.Lerp(GameObject.Find("conclusion").GetComponent<GUITexture>().color, Color.clear, fadeAmount);
        }
        if(time > 3.0f)
        {
            Application.LoadLevel(1);
        }
	}
}
