using UnityEngine;

public class RainbowScroll : MonoBehaviour 
{

	private float offset;

	// Update is called once per frame
	void Update () 
	{
		if (Time.timeScale != 0) {
			offset -= 0.5f * Time.deltaTime / Time.timeScale;
			GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0, offset);
		}
	}
}
