/*
 * A tower that yaws its whole body toward its current target while in range, climbs after
 * placement until its height reaches 1, and plays its sound on the first placed frame.
 */
using UnityEngine;

public class Helicopter : TowerBase {

    GameObject monsterAttacking;
    int count = 0;

    public float rotationSpeed = 60.0f;

    // Update is called once per frame
    protected void Update()
    {
        if (monsterAttacking != null && Vector3.Distance(monsterAttacking.transform.position, transform.position) < range)
        {
            Vector3 shootingDirection = (monsterAttacking.transform.position - transform.position);
            shootingDirection.y = 0;
            Quaternion targetRotation = Quaternion.LookRotation(shootingDirection);

            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
        }

        if (this.isPlaced)
        {
            // Rises 2 units per second along its own up axis; starting from y = 0 it stops after
            // about half a second, once y is no longer below 1.
            if (transform.position.y < 1)
            {
                transform.Translate(0, Time.deltaTime * 2, 0);
            }
        }

        
        if (this.isPlaced)
        {
            // count only reaches 1 on the first placed frame, so the sound starts at most once.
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

        monsterAttacking = monster;
    }

    public override void OnTowerPlace()
    {
        base.OnTowerPlace();
    }

}
