using UnityEngine;

public class RotateTop : MonoBehaviour {

    public int rotationRate;
	// Use this for initialization
	void Start () {
        rotationRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, rotationRate * Time.deltaTime, 0);
	}
}
