/*
 * Expands the object and fades its green tint, using elapsed time divided by the time scale so
 * that speed-ups don't hurry the effect.
 */
using UnityEngine;

public class PlacementEffectGrow : MonoBehaviour {
	
	float t;

	
	// Update is called once per frame
	void Update () 
	{
		t += Time.deltaTime / Mathf.Max(Time.timeScale, 0.001f);
		transform.localScale = new Vector3 (1+t*6, 1+t*6, 1+t*6);
		// Alpha reaches zero at t = 0.25, when the scale is 2.5.
		GetComponent<Renderer>().material.SetColor ("_TintColor",new Color (0, 1, 0, 0.5f - t*2));
	}
}
