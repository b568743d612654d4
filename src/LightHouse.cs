/*
 * A tower that, once placed, damages every monster inside a sphere on a fixed timer instead of
 * tracking a single target; the sphere's centre and radius come from per-level arrays.
 */
using UnityEngine;

public class LightHouse : TowerBase {

    public ObjectPool lightningPool;

   public int upgradeLevel;

    private GameObject monsterAttacking;
    private GameObject lightning;

    int count = 0;

   public GameObject[] lightLocations;
   public float[] lightRange;

    public float rotationSpeed = 60.0f;
    public float lightningTime = 0.6f;

    private float timesinceLastDamage;

    public float monsterRange = 2.0f;

   public GameObject smokeParticle;

    protected override void Start()
    {
        base.Start();

        if(lightningPool == null)
        {
            // Falls back to a scene object named Lightning Pool when none is assigned.
            lightningPool = GameObject.Find("Lightning Pool").GetComponent<ObjectPool>();
        }

        upgradeLevel = 0;
    }

    protected override void FixedUpdate()
    {
        if(this.isPlaced)
        {
            timesinceLastDamage += Time.fixedDeltaTime;          

            // Fires once the accumulated fixed-step time reaches fireDelay; with fireDelay 1 and a
            // 0.02 s step that is every 50 steps. Resetting to 0 drops any overshoot.
            if(timesinceLastDamage >= this.fireDelay)
            {
                // lightLocations and lightRange are indexed by upgradeCount, so both need an entry
                // for each value it can take; every collider tagged monsterTag must carry
                // MonsterBase.
                Collider[] colliders = Physics.OverlapSphere(lightLocations[upgradeCount].transform.position, lightRange[upgradeCount]);
                foreach (Collider col in colliders)
                {
                    if (col.tag == this.monsterTag)
                    {
                        col.GetComponent<MonsterBase>().TowerAttack(this);
                    }
                }
                timesinceLastDamage = 0;
            }

            count++;
            if (!transform.GetComponent<AudioSource>().isPlaying && count <= 1)
            {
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
    }

}
