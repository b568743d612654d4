/*
 * Base behaviour for monsters: it maps each tower type to a damage amount, applies that damage
 * through the sibling MonsterHealth, and handles death or reaching the bed. Awake caches the
 * health, movement and counter components that later calls rely on, so a subclass that overrides
 * Awake must call base. A Robot hit also chains lightning to the nearest other monster through
 * TakeSplashDamage, which recurses with halving damage. Penguin and Unicorn hits slow the monster
 * through MonsterMovement, which calls back into OnSlowDown and OnSpeedUp so the sprite animation
 * speed matches.
 */
using UnityEngine;

public class MonsterBase : MonoBehaviour {

	public float RobotDamage = 1f;
	public float SoldierDamage = 1f;
    public float HelicopterDamage = 1f;
    public float FiretruckDamage = 1f;
	public float PenguinDamage;
	public float UnicornDamage = 1f;
    public float LighthouseDamage = 1000f;
    /// <summary>
    /// Defaults to zero, so Teddy attacks do no damage unless a value is set in the inspector.
    /// </summary>
    public float TeddyDamage;

    /// <summary>
    /// Caps granted through CapManager.Increase when this monster is killed; reaching the bed
    /// grants none.
    /// </summary>
    public int capReward = 2;
    public AudioClip[] deathSounds;
    /// <summary>
    /// Supplies the chain-lightning effect objects; Start looks up the scene object named Lightning
    /// Pool when none is assigned.
    /// </summary>
    public ObjectPool lightningPool;

	public GameObject spriteChild;
	protected Animator spriteAnimator;

	protected MonsterHealth healthScript;
	protected MonsterMovement movementScript;

	protected MonsterCounter monsterCounter; 
	protected AnxietyCounter anxietyCounter;

	public GameObject deathObject;

	private float lifeTime;
		
	protected virtual void Awake () {
		healthScript = GetComponent<MonsterHealth>();
		movementScript = GetComponent<MonsterMovement>();
		monsterCounter = FindObjectOfType<MonsterCounter>();
		anxietyCounter = FindObjectOfType<AnxietyCounter>();

		spriteAnimator = spriteChild.GetComponent<Animator>();
	}

	private void Start () {
        if (lightningPool == null)
        {
            lightningPool = GameObject.Find("Lightning Pool").GetComponent<ObjectPool>();
        }
    }
	
	// Update is called once per frame
	protected virtual void Update () {
		lifeTime += Time.deltaTime;
		// Once lifeTime passes 60 seconds, Award is called again on every later frame, because
		// lifeTime keeps growing and nothing stops the check.
		if(lifeTime >= 60)
		{
			AchievementsManager.Award(AchievementsManager.LikeHerdingACat);
		}
	}

	/// <summary>
	/// Applies one direct hit from a tower. The type checks are independent ifs, so the last
	/// matching branch sets the damage. An unmatched type deals zero damage but still reaches
	/// DoDamage, which shows the health bar.
	/// </summary>
	public virtual void TowerAttack (TowerBase tower)
	{
		float damage = 0;
		if(tower is Soldier) {
			damage = SoldierDamage;
		}
		if(tower is Robot) {
			damage = RobotDamage;

            // Strike Monster
            MonsterBase other = null;
            float shortestDist = float.PositiveInfinity;
            // This sphere has no layer mask, so colliders without a MonsterBase are skipped by the
            // null check. The nearest hit is measured from this monster, within the tower's range.
            foreach (Collider col in Physics.OverlapSphere(transform.position, tower.range))
            {
                MonsterBase mon = col.GetComponent<MonsterBase>();
                if(mon == null)
	                continue;

                if (mon != this)
                {
                    float dist = (mon.transform.position - transform.position).magnitude;

                    if (dist < shortestDist)
                    {
                        shortestDist = dist;
                        other = mon;
                    }
                }
            }

            if (other != null)
            {
	            // The neighbour starts the chain at count 0, so it takes the full RobotDamage as
	            // well.
	            other.TakeSplashDamage(tower, transform.position, 0, this);
                Vector3 tothere = other.transform.position - transform.position;
                // The bolt starts half a unit above this monster, faces the target and is scaled
                // uniformly by the distance; a target 3 units away gets scale (3, 3, 3).
                GameObject go = lightningPool.GetObject(transform.position + new Vector3(0, 0.5f, 0), Quaternion.LookRotation(tothere));
                go.transform.localScale = new Vector3(1, 1, 1) * tothere.magnitude;
            }

        }
		if(tower is FireTruck) {
			damage = FiretruckDamage;
		}
        if (tower is Helicopter)
        {
            damage = HelicopterDamage;
        }
		if(tower is Teddy) {
			damage = TeddyDamage;
		}
		// Penguins deal no damage. They set the monster's speed to slowDownSpeed times its base
		// speed for slowDownDuration seconds.
		if(tower is Penguin) {
			damage = 0;
			Penguin attackingTower = tower as Penguin;
			movementScript.SlowDown(attackingTower.slowDownSpeed, attackingTower.slowDownDuration, 1f);
		}
		if(tower is Unicorn) {
			Unicorn attackingTower = tower as Unicorn;
			// A Unicorn slow always lasts one second at full tint and is ignored while another
			// slow is still pending.
			movementScript.SlowDown(attackingTower.slowage, 1f, 1);
			damage = UnicornDamage;
		}

		if(tower is LightHouse){
			damage = LighthouseDamage;
		}

		healthScript.DoDamage(damage);
	}

	/// <summary>
	/// Called by MonsterHealth through BroadcastMessage when health reaches zero. It spawns
	/// deathObject and, when sounds are assigned, plays one picked at random; the int overload of
	/// Random.Range excludes the upper bound, so every index is valid.
	/// </summary>
	public virtual void OnDeath ()
    {
		monsterCounter.Increment();

		GameObject deathSound = Instantiate(deathObject, transform.position, Quaternion.identity) as GameObject;
		if(deathSounds.Length > 0)
		{
			deathSound.GetComponent<AudioSource>().clip = deathSounds[Random.Range(0, deathSounds.Length)];
			deathSound.GetComponent<AudioSource>().Play();
		}
		CapManager.Increase( capReward );
        if (LevelAchievementTracker.Instance != null)
        {
            LevelAchievementTracker.Instance.EnemyOfTypeKilled(this.GetType());
        }
        

		Destroy(gameObject);
	}

	/// <summary>
	/// Counts the monster as finished and raises anxiety without granting caps, then destroys it
	/// two seconds later through Kill.
	/// </summary>
	public virtual void OnReachBed()
    {
		monsterCounter.Increment();
		anxietyCounter.Increment();

		Invoke("Kill", 2f);
	}

	public virtual void Kill()
    {
		Destroy(gameObject);
	}

    /// <summary>
    /// Applies secondary damage centred on origin. damageFalloff is 1 at the centre and falls to 0
    /// at tower.range on the horizontal plane; with range 4 and a distance of 1 it is 0.75. Only
    /// Robot and Penguin have any effect here, and every other tower reaches DoDamage with zero
    /// damage.
    /// </summary>
    public virtual void TakeSplashDamage (TowerBase tower, Vector3 origin, int count = 0, MonsterBase prevMonster = null)
    {
        float damage = 0;

        Vector3 distToCenter = transform.position - origin;
        distToCenter.y = 0;
        float damageFalloff = 1 - distToCenter.magnitude / tower.range; //Higher if victim is closer to epicenter of radius
        damageFalloff = Mathf.Clamp01(damageFalloff);

        if (tower is Soldier)
        {
        }
        if (tower is Robot)
        {
            // Each jump halves the damage, so counts 0, 1, 2 and 3 deal RobotDamage, 1/2, 1/4 and
            // 1/8 of it. Only counts below 3 jump again, so count 3 ends the chain.
            damage = RobotDamage / Mathf.Pow(2, count);

            if (count < 3)
            {
                MonsterBase other = null;
                float shortestDist = float.PositiveInfinity;
                foreach (Collider col in Physics.OverlapSphere(transform.position, tower.range, 1 << LayerMask.NameToLayer("Monster")))
                {
                    MonsterBase mon = col.GetComponent<MonsterBase>();

                    // Only this monster and the one that passed the bolt are excluded, so the
                    // chain can return to a monster hit two jumps earlier.
                    if(mon == this || mon == prevMonster)
                        continue;

                    float dist = (mon.transform.position - transform.position).magnitude;

                    if (dist < shortestDist)
                    {
                        shortestDist = dist;
                        other = mon;
                    }
                }

                if (other != null)
                {
					Debug.Log("Hitting a monster with chain lighting: " + count);
                    other.TakeSplashDamage(tower, transform.position, count+1, this);
                    Vector3 tothere = other.transform.position - transform.position;
                    GameObject go = lightningPool.GetObject(transform.position + new Vector3(0, 0.5f, 0), Quaternion.LookRotation(tothere));

                    go.transform.localScale = new Vector3(1, 1, 1) * tothere.magnitude;
                    Debug.Log(go);
                    Debug.Log(go.activeInHierarchy);
                }
            }
        }

        if (tower is Penguin)
        {
            // Rounding makes the Penguin splash all or nothing: a falloff well above 0.5 gives the
            // full slow and tint, and one below 0.5 gives coefficient 1 and no tint. SlowDown
            // still runs in the second case and starts its timer.
            damageFalloff = Mathf.RoundToInt(damageFalloff);
            Penguin attackingTower = tower as Penguin;
            float speed = Mathf.Lerp(1, attackingTower.slowDownSpeed, damageFalloff);
            movementScript.SlowDown(speed, attackingTower.slowDownDuration, damageFalloff);
        }

        if (tower is FireTruck)
        {
        }

        healthScript.DoDamage(damage);
    }

	/// <summary>
	/// Called back by MonsterMovement.SlowDown so the sprite animation plays at the same fraction
	/// of normal speed; OnSpeedUp restores it to 1.
	/// </summary>
	public virtual void OnSlowDown(float slowFactor)
	{
		spriteAnimator.speed = slowFactor;
	}

	public virtual void OnSpeedUp()
	{
		spriteAnimator.speed = 1;
	}
}
