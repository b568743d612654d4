/*
 * Area-effect tower. Once placed, every `fireDelay` seconds of fixed time it calls `TowerAttack`
 * on each collider tagged `monsterTag` within `range`. On placement it turns on its rainbow, and
 * on its first placed physics step it plays its sound at effects × master volume.
 */
using UnityEngine;

public class Unicorn : TowerBase
{
	public float rotationSpeed = 60F;

	public ObjectPool lightningPool;

	public float lightningTime = 0.6f;

	public float slowage = 0.5f;

	public static int maxPairs;

	public GameObject rainbow;

	private GameObject monsterAttacking;

	private GameObject lightning;

	private int count = 0;

	private float timesinceLastDamage;

	protected override void Start()
	{
		base.Start();
		if(lightningPool == null) {
			lightningPool = GameObject.Find("Lightning Pool").GetComponent<ObjectPool>();
		}
	}
	
	protected override void FixedUpdate()
	{
		if(isPlaced) {
			timesinceLastDamage += Time.fixedDeltaTime;
			// The timer advances in fixed steps of scaled time, so fast-forward raises attacks per
			// real second. Upgrades shorten `fireDelay`.
			if (timesinceLastDamage >= fireDelay) {
					Collider[] colliders = Physics.OverlapSphere(transform.position, range);
					for(int i=0;i<colliders.Length;++i) {
						if(colliders[i].tag == monsterTag) {
							colliders[i].GetComponent<MonsterBase>().TowerAttack(this);
						}
					}
					timesinceLastDamage = 0f;
			}
			// `count` reaches 1 only on the first placed step, so the sound can start only then.
			count += 1;
			
			if(!transform.GetComponent<AudioSource>().isPlaying && count <= 1) {
				GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
				transform.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	public override void AttackMonster(GameObject monster)
	{
		base.AttackMonster(monster);
	}
	
	public override void OnTowerPlace()
	{
		base.OnTowerPlace();
		rainbow.SetActive(true);
	}
}
