/*
 * Soldier tower that applies damage on each attack TowerBase triggers. If the monster is in range,
 * it also takes a muzzle flash from a pool, attaches it to the tower at the MuzzleFlashSpawn child
 * and plays the firing animation on the tower_soldier child. Update turns the tower toward the
 * last target in the horizontal plane. OnDestroy detaches the latest flash so it is not destroyed
 * together with the tower.
 */
using UnityEngine;

public class Soldier : TowerBase {

    public float rotationSpeed = 60f;

    public ObjectPool muzzleflashPool;

    public float lightningTime = 0.6f;

    private int count;

    private GameObject monsterAttacking;
    private GameObject muzzleflash;

    private Transform muzzleFlashSpawn;

    private bool aboutToQuit;

	// Use this for initialization
	protected override void Start () {
        base.Start();

        if (muzzleflashPool == null) {
            GameObject poolObject = GameObject.Find("Muzzleflash Pool");
            muzzleflashPool = poolObject == null ? null : poolObject.GetComponent<ObjectPool>();
        }
        if (muzzleflashPool == null) {
            Debug.Log("Add a Muzzleflash Pool object to the scene!");
        }

        // The prefab must have a direct child named MuzzleFlashSpawn, because AttackMonster reads
        // its position and rotation.
        muzzleFlashSpawn = transform.FindChild("MuzzleFlashSpawn");
	}

    
	
	// Update is called once per frame
	protected void Update () {
        if (monsterAttacking && Vector3.Distance(monsterAttacking.transform.position, transform.position) < range) {
            Vector3 direction = monsterAttacking.transform.position - transform.position;
            // Zeroing y keeps the turn horizontal, so the tower yaws but never tilts toward a
            // monster above or below it.
            direction.y = 0;

            Quaternion rotation = Quaternion.LookRotation(direction);
            // RotateTowards caps the turn at rotationSpeed degrees per second, so 60 degrees per
            // second at 50 frames per second is 1.2 degrees a frame.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, rotationSpeed * Time.deltaTime);
        }

        if (isPlaced) {
            count++;
            if (!GetComponent<AudioSource>().isPlaying && count <= 1) {
                GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;
                GetComponent<AudioSource>().Play();
            }
        }
	}


   
    public override void AttackMonster(GameObject monster)
    {
        // Damage is applied before the range check, so only the flash and the animation depend on
        // range.
        base.AttackMonster(monster);

        monsterAttacking = monster;
        if (Vector3.Distance(monster.transform.position, transform.position) < range) {
            muzzleflash = muzzleflashPool.GetObject(muzzleFlashSpawn.position, muzzleFlashSpawn.rotation);

            //starts the animation
            muzzleflash.GetComponent<Animator>().enabled = true;
            // Parenting makes the flash follow the tower as it rotates.
            muzzleflash.transform.parent = transform;

            if (!transform.FindChild("tower_soldier").GetComponent<Animation>().isPlaying) {
                transform.FindChild("tower_soldier").GetComponent<Animation>().Play();
            }
        }
    }

    private void OnApplicationQuit() {
        aboutToQuit = true;
    }

    public void OnDestroy() {
        if (muzzleflash != null && !aboutToQuit) {
            muzzleflash.transform.parent = null;
        }
    }

}
