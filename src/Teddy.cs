/*
 * Teddy tower whose damage waits for a thrown marble. AttackMonster starts the throw animation at
 * an upgrade-scaled speed and schedules GetMarble after animationLag. GetMarble shows the marble
 * and schedules ActualAttackMonster after a flight time proportional to distance, and only then is
 * TowerBase's damage applied. FixedUpdate moves the one marble from the tower toward the target
 * each physics step and hides it when the flight ends or the target is gone.
 */
using UnityEngine;

public class Teddy : TowerBase {
    public float rotationSpeed = 60f;

    public ObjectPool marblePool;

    public float animationLag = 0.05f;
    
    public float originalMarbleTime = 0.3f;
    private float marbleTime = 0.3f;

    private float timeSinceThrow = 1f;
   public GameObject marblePrefab;

    private GameObject marble;

    private GameObject monsterAttacking;

    private int count;


    private Animation childAnim;
    // Use this for initialization
    protected override void Start () {
        base.Start();


        childAnim = transform.FindChild("tower_teddy").GetComponent<Animation>();

        // One marble instance per tower is reused for every throw; marblePool is only read for its
        // maxTime.
        marble = Instantiate(marblePrefab);
        marble.SetActive(false);
        if (marblePool == null) {
            GameObject poolObject = GameObject.Find("Marble Pool");
            marblePool = poolObject == null ? null : poolObject.GetComponent<ObjectPool>();
            if (marblePool != null)
                marbleTime = marblePool.maxTime;
        }


        if (marblePool == null) {
            Debug.Log("Add a Marble Pool object to the scene!");
        }
    }
    protected override void FixedUpdate() {
        base.FixedUpdate();

        Vector3 lastMonsterPosition;
        // A destroyed monster compares equal to null under Unity's overloaded equality, so this
        // branch also covers a killed target.
        if (monsterAttacking != null) {
            lastMonsterPosition = monsterAttacking.transform.position;
        } else {
            childAnim.Stop();
            lastMonsterPosition = transform.position;
            marble.SetActive(false);
        }

        if (marble.activeSelf) {
            timeSinceThrow += Time.deltaTime;

            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the fraction grows
            // once per physics step. Lerp clamps it at 1, and the marble rides half a unit above
            // the line from tower to target.
            marble.transform.position = Vector3.Lerp(transform.position, lastMonsterPosition, timeSinceThrow / marbleTime) + 0.5f * Vector3.up;

            if (Vector3.Distance(marble.transform.position, lastMonsterPosition) <= 0.01f || timeSinceThrow >= marbleTime) {
                marble.SetActive(false);
            }
        }

        // Rotation handling
        if (monsterAttacking != null) {
            if (Vector3.Distance(monsterAttacking.transform.position, transform.position) < range) {
                Vector3 direction = monsterAttacking.transform.position - transform.position;
                direction.y = 0;

                Quaternion rotation = Quaternion.LookRotation(direction);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, rotationSpeed * Time.deltaTime);
            }
        }

        if (isPlaced) {
            count++;
            if (!GetComponent<AudioSource>().isPlaying && count <= 1) {
                GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
                GetComponent<AudioSource>().Play();
            }
        }
    }
    public override void AttackMonster(GameObject monster) {
        if (Vector3.Distance(transform.position, monster.transform.position) <= range) {
            monsterAttacking = monster;

            float fireRate = 1;
            for (int i = 0; i < upgradeCount; i++) {
                // Each bought upgrade multiplies the animation speed: two upgrades with
                // rateOfFireReduction 0.25 give 1.25 × 1.25 = 1.5625.
                fireRate *= 1 + upgrades[i].rateOfFireReduction;
            }

            if (!childAnim.isPlaying) {

                childAnim["Teddy_Attack"].speed = fireRate;
                childAnim.Play("Teddy_Attack");
            }

            // At exactly range the animation plays, but GetMarble's strict check throws nothing.
            Invoke("GetMarble", animationLag);
        }
    }


    protected void GetMarble() {
        if (monsterAttacking == null) {
            Debug.Log("monsterAttacking is null");
            return;
        }
        float distance = Vector3.Distance(monsterAttacking.transform.position, transform.position);
        if (monsterAttacking != null && distance < range) {
            if (marble == null)
                Debug.Log("Yo dude, marble's null");
            marble.SetActive(true);
            timeSinceThrow = 0f;
            // Flight time scales with distance: originalMarbleTime 0.3, range 3 and distance 1.5
            // give 0.15 seconds. FixedUpdate also uses this value to end the marble's movement.
            marbleTime = originalMarbleTime * distance / range;
            Invoke("ActualAttackMonster", marbleTime);
        }
    }

    protected void ActualAttackMonster() {
        // Damages whatever monsterAttacking holds when the delay ends, which may not be the target
        // at throw time; TowerBase skips a null monster.
        base.AttackMonster(monsterAttacking);
    }
}
