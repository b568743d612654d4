/*
 * After ten seconds of accumulated scaled time, enters a loop with no exit, so that Update call
 * never returns and the frame never finishes.
 */
using UnityEngine;

public class CRASHSCRIPT : MonoBehaviour {
    float crashTimer;
    bool crashing = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (crashTimer >= 10.0 && !crashing)
        {
            crashing = true;
            while (true)
            {
                int spin = 4;
            }
        }
        crashTimer = crashTimer + Time.deltaTime;

	}
}
