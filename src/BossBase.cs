/*
 * Bosses take per-tower damage like other monsters but resist slowing and ignore splash damage. On
 * reaching the bed they register a boss hit and remove themselves two seconds later. On death they
 * bump the monster counter and spawn a death effect.
 */
using UnityEngine;

public class BossBase : MonsterBase
{
	public float slowingResistance = 0.5f;
	
    public override void TowerAttack( TowerBase tower ) 
    {
		float damage = 0;
		if (tower is Soldier) damage = SoldierDamage;
		if (tower is Teddy) damage = TeddyDamage;
		if (tower is Robot) damage = RobotDamage;
		if (tower is FireTruck) damage = FiretruckDamage;
		if (tower is Penguin) 
		{
			damage = PenguinDamage;
			
			Penguin p = tower as Penguin;
			
			// slowingResistance blends the penguin's slow speed back toward the boss's current
			// speed. At 0.5, a slow speed of 1 and a speed of 3 give 2.
			float slowAmount = Mathf.Lerp( p.slowDownSpeed, movementScript.speed, slowingResistance);
			
			// The slow duration shrinks by the same fraction: 4 seconds at resistance 0.5 becomes
			// 2.
			float slowTime = p.slowDownDuration * (1-slowingResistance);
			movementScript.SlowDown( slowAmount, slowTime, 1f, false );
		}
		if (tower is Unicorn) 
		{
			Unicorn u = tower as Unicorn;
			
			movementScript.SlowDown( u.slowage, 1f, 1f, false );
			
			damage = UnicornDamage;
		}
		healthScript.DoDamage(damage);
    }
	
	public void Start()
	{
		transform.position += new Vector3(-1.5f, 0, -1);
	}
	
    public override void OnDeath()
    {
        monsterCounter.Increment();
        Instantiate 
            ( deathObject, transform.position + new Vector3 (0, .3f, 0), Quaternion.identity );
        Destroy(gameObject);
    }

    public override void OnReachBed()
    {
        anxietyCounter.BossHit();
        Invoke( "Kill", 2 );
    }

	public override void TakeSplashDamage( TowerBase tower, Vector3 origin, int count = 0, MonsterBase prevMonster = null )
	{
		// empty case to override the parents splash damaging inheritance
		// of all enemies
	}
}
