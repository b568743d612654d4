/*
 * Robot tower. When TowerBase's cooldown hands it a target, it applies the base damage call and
 * remembers the target so Update can turn toward it. If the monster is in range, it also takes a
 * lightning object from a shared pool and stretches it to span the gap.
 */
using UnityEngine;

public class Robot : TowerBase {

    public float rotationSpeed = 60f;
    
    public ObjectPool lightningPool;

    private GameObject monsterAttacking;
    private GameObject lightning;

    public float lightningTime = 0.6f;

    private int count;
	// Use this for initialization
	protected override void Start () {
        base.Start();

        if (lightningPool == null) {
            // The scene needs an object named "Lightning Pool" whenever this field is left unset
            // in the inspector.
            lightningPool = GameObject.Find("Lightning Pool").GetComponent<ObjectPool>();
        }
	}
	
	// Update is called once per frame
	protected void Update () {
        if (monsterAttacking && Vector3.Distance(monsterAttacking.transform.position, transform.position) < range) {
            Vector3 direction = monsterAttacking.transform.position - transform.position;
            direction.y = 0;

            Quaternion rotation = Quaternion.LookRotation(direction);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, rotationSpeed * Time.deltaTime);
        }

        if (isPlaced) {
            count++;
            // count rises every frame once the tower is placed, so the placement sound can start
            // only on the first placed frame.
            if (!transform.GetComponent<AudioSource>().isPlaying && count <= 1) {
                GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
                transform.GetComponent<AudioSource>().Play();
            }
        }
	}

    public override void AttackMonster(GameObject monster) {
        base.AttackMonster(monster);

        monsterAttacking = monster;

        if (Vector3.Distance(monster.transform.position, transform.position) < range) {
            Vector3 direction = monster.transform.position - transform.position;
            direction.y = 0;

            lightning = lightningPool.GetObject(transform.position + new Vector3(0, .5f, 0), Quaternion.LookRotation(direction));
            // The uniform scale equals the flat distance to the monster, so a monster 2 units away
            // gives a scale of (2, 2, 2).
            lightning.transform.localScale = new Vector3(1, 1, 1) * direction.magnitude;
        }
    }
}
