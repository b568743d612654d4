/*
 * Shows this renderer only while the Tutorial's index is 1 and showGuide is true, and checks again
 * every frame.
 */
using UnityEngine;

public class PlacementAttention : MonoBehaviour {
	Tutorial tutorial;
	public bool showGuide = true;

	void Start () {
		tutorial = FindObjectOfType<Tutorial>();	
	}
	
	void Update () {
		if (tutorial.index == 1 && showGuide)
			GetComponent<Renderer>().enabled = true;
		else
			GetComponent<Renderer>().enabled = false;
	}
}
