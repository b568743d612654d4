/*
 * Tracks a monster's hit points and draws a floating health bar. The bar is reparented under the
 * UI Camera and repositioned every frame to follow the monster's screen position. DoDamage is the
 * only path by which health falls. When health first reaches zero, it broadcasts OnDeath to the
 * object's components and destroys the bar.
 */
using UnityEngine;

public class MonsterHealth : MonoBehaviour {
	public float maxHealth = 10;
	/// <summary>
	/// Awake overwrites this with maxHealth, and SetMaxHealth resets both values together.
	/// </summary>
	private float currentHealth = 10;
	
	public GameObject healthBar;
	private MeshFilter healthBarMesh;
	public float healthBarLength = 3f;
	private Vector3 healthBarOffset;
	private Camera cam;
	
	// Use this for initialization
	private void Awake ()
    {
		currentHealth = maxHealth;
	}
	
	private void Start()
    {
		cam = Camera.main;
		
		healthBar.SetActive(false);
		healthBarMesh = healthBar.transform.FindChild("HealthBarGeom").GetComponent<MeshFilter>();
		healthBarOffset = healthBar.transform.localPosition;
		// The offset is scaled by the monster's own scale before the bar is detached, because
		// after reparenting the monster's scale no longer reaches it.
		healthBarOffset.x *= transform.localScale.x;
		healthBarOffset.y *= transform.localScale.y;
		healthBarOffset.z *= transform.localScale.z;
		
		healthBar.transform.parent = GameObject.Find("UI Camera").transform;
		
		healthBar.transform.localScale *= 0.13f;
		healthBarLength *= 0.1f;
		
		healthBar.transform.localEulerAngles = new Vector3(-90,0,0);
		
		for(int i=0;i<healthBar.transform.childCount; i++)
			healthBar.transform.GetChild(i).gameObject.layer = 5;
	}
	
	// Update is called once per frame
	private void Update ()
    {
		if(healthBar != null && healthBar.activeSelf)
		{
			Vector3 scale = healthBar.transform.localScale;
			// Bar width is the health fraction times healthBarLength. The colour moves from red to
			// green by the squared fraction, so at half health the lerp factor is 0.25 and the bar
			// stays mostly red.
			scale.x = (currentHealth/maxHealth) * healthBarLength;
			healthBar.transform.localScale = scale;
			
			Color[] colors = new Color[healthBarMesh.mesh.vertexCount];
			
			for(int i=0; i<colors.Length; i++) {
				colors[i] = Color.Lerp( Color.red, Color.green, Mathf.Pow(currentHealth/maxHealth, 2));
			}
			
			healthBarMesh.mesh.colors = colors;
			
			// Viewport coordinates run from 0 to 1; multiplying by 2 and subtracting one maps them
			// to -1..1. x is then widened by the screen aspect ratio, and z is fixed at 2.
			Vector3 screenLocation = cam.WorldToViewportPoint(transform.position + healthBarOffset) * 2 - Vector3.one;
			healthBar.transform.localPosition = new Vector3(screenLocation.x * Screen.width/Screen.height, screenLocation.y, 2);
		}
	}
	
	public void DoDamage (float damage)
    {
		if(healthBar != null)
        {
			healthBar.SetActive(true);
		}
		
		// A dead monster ignores later hits, so OnDeath is broadcast only once even when several
		// hits land in the same frame.
		if(currentHealth <= 0)
			return;
		
		currentHealth -= damage;
		
		if(currentHealth <= 0)
        {
			BroadcastMessage("OnDeath");
			DestroyHealthBar();
		}
	}
	
	public void DestroyHealthBar()
    {
		Destroy(healthBar);
	}

	public void SetMaxHealth(float newHealth)
	{
		maxHealth = newHealth;
		currentHealth = newHealth;
	}
}
