using UnityEngine;

public class SmokeParticle : MonoBehaviour {

    private float deathTimer;
    private float yVelocity;
    // Use this for initialization
	private void Start () {
        yVelocity = 2;
        deathTimer = 0.5f;
        int rand = Random.Range(0, 359);
        float rand2 = Random.Range(0, 100) / 100f;
        GetComponent<SpriteRenderer>().color = new Vector4(rand2, rand2 ,rand2, 1);
        transform.Rotate(Vector3.right * rand);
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
