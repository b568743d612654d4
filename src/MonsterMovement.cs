/*
 * Moves a monster across the grid in FixedUpdate by steering toward nextPoint, the position of the
 * next field of the grid point it stands on. Start aims at the first path point from the nearest
 * spawn, shifts the monster two units back and begins a one-second grow-in. SlowDown and
 * ReturnToNormalSpeed scale speed against oldSpeed and tint the sprites, reporting each change to
 * MonsterBase so the animation speed matches. After OnReachBed the object is untagged and is
 * destroyed when it reaches its final point.
 */
using UnityEngine;


public class MonsterMovement : MonoBehaviour {
	public Material layeredMaterial;

	public float speed = 1f;
	private float oldSpeed = 1f;
	
	private MonsterBase monsterBase;
	
	protected GridPt currentPt;
	protected GridPt goalPt;
	protected Vector3 nextPoint;

	private Material originalMaterial;

	/// <summary>
	/// This is a squared distance, so arrival means being within about 0.32 units horizontally.
	/// </summary>
	private readonly float triggerDistanceSqr = 0.1f;

	private float timeSpawned; //for animating the spawn
	private Vector3 originalScale; //for animating the spawn

	private Color targetColor = new Color(1, 1, 1);

	public virtual void UpdateRenderOrder()
	{
		
	}

	void Start () 
	{
		originalMaterial = GetComponentInChildren<SpriteRenderer> ().material;

		GridManager gridManager = FindObjectOfType<GridManager>();

		// Only the first end point is used as the goal. World x maps to the first grid index and z
		// to the second, rounded and clamped inside the array.
		Vector3 goal = gridManager.endPoints[0];

		int goalPtX = Mathf.Clamp(Mathf.RoundToInt(goal.x), 0, Grid.points.GetUpperBound(0));
		int goalPtY = Mathf.Clamp(Mathf.RoundToInt(goal.z), 0, Grid.points.GetUpperBound(1));

		goalPt = Grid.points[goalPtX, goalPtY];

		GetInitialPath(gridManager);

		// Translate works in local space here and is applied after the starting path has been
		// chosen from the unshifted position.
		this.transform.Translate (-2.0f, 0, 0);

		this.tag = "Monster";
		monsterBase = GetComponent<MonsterBase>();
		// oldSpeed holds the unslowed base speed. Each slow multiplies it rather than the current
		// speed, so slows never compound.
		oldSpeed = speed;

		timeSpawned = Time.time; //for animating the spawn
		originalScale = transform.localScale; //for animating the spawn
		transform.localScale = new Vector3(0,0,0); //for animating the spawn
	}

	void FixedUpdate()
    {
		Vector3 distToNextPoint = nextPoint - transform.position;
		distToNextPoint.y = 0;

		// On arrival the current grid point is recomputed and nextPoint moves to its successor;
		// when there is none, nextPoint stays where it is.
		if (distToNextPoint.sqrMagnitude <= triggerDistanceSqr) {
			// OnReachBed untags monsters that reached the bed, so arriving at their final point
			// removes them.
			if (this.tag == "Untagged") {
		        Destroy(gameObject);
		    }

			currentPt = RecalculateCurrentPosition();
			GridPt nextPt = currentPt == null ? null : currentPt.next;
			if (nextPt != null) {
				nextPoint = nextPt.position;
			} else {
			}


			SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer> ();

		}
		
		distToNextPoint = nextPoint - transform.position;
		distToNextPoint.y = 0;
		
		Vector3 direction = distToNextPoint.normalized;
		transform.position += direction * speed * Time.fixedDeltaTime;

		if (Time.time - timeSpawned <= 1f) { //for animating the spawn
			// Scale grows linearly from zero toward originalScale during the first second after
			// spawning.
			transform.localScale = originalScale*(Time.time - timeSpawned); //for animating the spawn
		}
	}

	void Update () 
	{
		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
        {
			// Each frame moves every sprite colour 20% of the remaining way to targetColor, so
			// tints fade in and out over several frames.
			sr.color = Color.Lerp(sr.color, targetColor, 0.2f);
		}
	}

	/// <summary>
	/// Rounds the world position to grid indices, x to the first and z to the second, and returns
	/// that point if a monster can stand there. Otherwise it tries +x or +z, but only when rounding
	/// went up (x 2.6 rounds to 3, so 4 is tried), then -x and -z. All blocked gives null; any
	/// result is also stored in currentPt.
	/// </summary>
	public GridPt RecalculateCurrentPosition()
    {
		int x, y;
		x = Mathf.Clamp(Mathf.RoundToInt(transform.position.x), 0, Grid.points.GetUpperBound(0));
		y = Mathf.Clamp(Mathf.RoundToInt(transform.position.z), 0, Grid.points.GetUpperBound(1));

		if (Grid.MonsterCanBeAt(x, y))
        {
			return currentPt = Grid.points[x, y];
		}

		if (x > transform.position.x && x < Grid.points.GetUpperBound (0) && Grid.MonsterCanBeAt (x + 1, y))
        {
			return currentPt = Grid.points [x + 1, y];
		}
		
		if (y > transform.position.z && y < Grid.points.GetUpperBound (1) && Grid.MonsterCanBeAt (x, y + 1))	{
			return currentPt = Grid.points [x, y + 1];
		}

		if (x > 0 && Grid.MonsterCanBeAt (x - 1, y)) {
			return currentPt = Grid.points [x - 1, y];
		}

		if (y > 0 && Grid.MonsterCanBeAt (x, y - 1)) {
			return currentPt = Grid.points [x, y - 1];
		}

		return null;
	}
	
	/// <summary>
	/// Refreshes currentPt and logs a warning when no walkable point is nearby or a tower stands on
	/// it; nextPoint is left unchanged.
	/// </summary>
	public virtual void RecaulculatePath()
    {
		currentPt = RecalculateCurrentPosition();
		
		if(currentPt == null){
			Debug.LogWarning("Monster surrounded by towers");
			return;
		}
		
		if(currentPt.occupied && currentPt.floor)
        {
			//Shouldn't really see this
			Debug.LogWarning("Tower placed on monster.");
			return;
		}
	}

	/// <summary>
	/// Picks the starting point nearest by squared distance and aims at the first point of the old
	/// path with the same index, so startingPoints and oldPaths must be ordered alike.
	/// </summary>
	void GetInitialPath(GridManager gridManager)
	{
		// Determine which starting point the monster spawned from
		Vector3[] startPts = gridManager.startingPoints;
		int line = -1;
		float minDist = float.PositiveInfinity;
		for(int i = 0; i < startPts.Length; ++i)
		{
			Vector3 point = startPts[i];
			float dist = (transform.position - point).sqrMagnitude;
			if(dist < minDist)
			{
				minDist = dist;
				line = i;
			}
		}
		
		nextPoint = gridManager.oldPaths[line][0].position;
	}

	/// <summary>
	/// Sets speed to oldSpeed times speedCoefficient for duration seconds; with oldSpeed 2 and
	/// coefficient 0.5, speed becomes 1. A pending slow blocks new ones unless forceUpdate cancels
	/// it, which is how Freeze overrides a Penguin slow. magnitude moves the tint from white toward
	/// (0, 0.5, 1).
	/// </summary>
	public void SlowDown(float speedCoefficient, float duration, float magnitude, bool forceUpdate = false)
	{
		if(IsInvoking("ReturnToNormalSpeed"))
		{
			if(forceUpdate)
				CancelInvoke("ReturnToNormalSpeed");
			else
				return;
		}

		speed = oldSpeed * speedCoefficient;

		Invoke("ReturnToNormalSpeed", duration);
		targetColor = Color.Lerp(new Color(1, 1, 1), new Color(0, 0.5f, 1), magnitude);
		monsterBase.OnSlowDown(speedCoefficient);
	}

	public void ReturnToNormalSpeed()
	{
		speed = oldSpeed;
		targetColor = new Color(1, 1, 1);
		monsterBase.OnSpeedUp();
	}

	/// <summary>
	/// Points the monster two units further along +x and removes its health bar. It untags the
	/// monster so FixedUpdate destroys it on arrival, and doubles both speeds so a later
	/// ReturnToNormalSpeed keeps the doubled value. Finally it restores the original sprite
	/// material.
	/// </summary>
	public virtual void OnReachBed()
	{
		nextPoint = transform.position + new Vector3(2.0f, 0, 0);
		GetComponent<MonsterHealth>().DestroyHealthBar();
		this.tag = "Untagged";
		speed *= 2;
		oldSpeed *= 2;
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer> ();

		foreach(SpriteRenderer rend in renderers) {
			rend.material = originalMaterial;
		}
	}
}
