/*
 * A tower that turns its ladder toward the monster passed to AttackMonster and sprays water while
 * that monster is within range, stopping the spray otherwise; it also plays its sound on the first
 * placed frame.
 */
using UnityEngine;

public class FireTruck : TowerBase {
    public Transform ladder;

    public float rotationSpeed = 60.0f;

    GameObject monsterAttacking;
    ParticleSystem waterSpray;
    int count = 0;

    protected override void Start()
    {
        base.Start();

        // Fixed path four children deep to the particle system; Update relies on Start having
        // filled it.
        waterSpray = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    protected void Update()
    {
        if (monsterAttacking != null && Vector3.Distance(monsterAttacking.transform.position, transform.position) < range)
        {
            waterSpray.enableEmission = true;
            Vector3 shootingDirection = (monsterAttacking.transform.position - transform.position);
            // Zeroing y keeps the ladder turning only around the vertical axis; at 60 degrees per
            // second and a 0.02 s frame it turns at most 1.2 degrees.
            shootingDirection.y = 0;
            Quaternion targetRotation = Quaternion.LookRotation(shootingDirection);

            ladder.rotation = Quaternion.RotateTowards(ladder.rotation, targetRotation, rotationSpeed * Time.deltaTime);
        }

        else
        {
            waterSpray.enableEmission = false;
        }

        if (this.isPlaced)
        {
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
}
