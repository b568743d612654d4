/*
 * Sets draw order from depth: z = 5 gives render queue 1995, and z = 2.4 rounds to 1998.
 */
using UnityEngine;

public class RenderOrder : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().material.renderQueue = Mathf.RoundToInt(2000 - transform.position.z);
	}
}
