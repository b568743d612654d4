using UnityEngine;

public class PathScroll : MonoBehaviour 
{

	private float offset;
	private float timeLastFrame;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		float timeSinceLastFrame;
		timeSinceLastFrame = Time.realtimeSinceStartup - timeLastFrame;
		offset -= 1 * timeSinceLastFrame;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (offset, 0);
		timeLastFrame = Time.realtimeSinceStartup;
	}
}
