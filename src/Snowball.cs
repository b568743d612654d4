/*
 * Flies the snowball from its spawn point to the target in a third of a second, as the lerp factor
 * hits 1. The snowball is destroyed after 0.4 seconds.
 */
using UnityEngine;

public class Snowball : MonoBehaviour
{
	public Transform target;
	private float timeOffset;
	private Vector3 originalPosition;
	
	// Use this for initialization
	void Awake ()
	{
		Invoke("DestroyRoot", 0.4f);
		originalPosition = transform.position;
		timeOffset = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (target != null)
			transform.position = Vector3.Lerp(originalPosition, target.position, (Time.time-timeOffset)*3f);
	}
	
	void DestroyRoot()
	{
		// Children are detached first so they outlive the snowball.
		transform.DetachChildren();
		Destroy (gameObject);
	}
}
