/*
 * Short-lived smoke sprite that picks a random grey shade and tilt on Start, rises at 2 units per
 * second and destroys its own GameObject after half a second.
 */
using UnityEngine;

public class SmokeParticle : MonoBehaviour {

    private float deathTimer;
    private float yVelocity;
    // Use this for initialization
	private void Start () {
        yVelocity = 2;
        deathTimer = 0.5f;
        // Random.Range with ints excludes the maximum, so the tilt runs from 0 to 358 degrees and
        // the grey value from 0 to 0.99.
        int angle = Random.Range(0, 359);
        float grey = Random.Range(0, 100) / 100f;
        GetComponent<SpriteRenderer>().color = new Vector4(grey, grey ,grey, 1);
        transform.Rotate(Vector3.right * angle);
	}
	
	// Update is called once per frame
	private void Update () {
        deathTimer -= Time.deltaTime;

        if (deathTimer <= 0) {
            Destroy(transform.gameObject);
            Debug.Log("Destroyiong");
        }
        Debug.Log(deathTimer);
        transform.position = new Vector3(transform.position.x, transform.position.y + yVelocity * Time.deltaTime, transform.position.z);
	}
}
