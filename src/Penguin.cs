/*
 * A tower that throws snowballs: DetectTargetMonster picks a target, AttackMonster spawns a
 * snowball homing on it and plays the attack animation, and Update turns the body toward the
 * stored target, plays the idle animation when there is none, and starts the sound on the first
 * placed frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Penguin : TowerBase
{
    public GameObject snowball;

    public float slowDownSpeed = 0.4f;
    public float slowDownDuration = 2.0f;

    public float rotationSpeed = 70.0f;

    private GameObject monsterAttacking;

    int count = 0;

    public override void AttackMonster(GameObject monster)
    {
        base.AttackMonster(monster);

        monsterAttacking = monster;

        Vector3 shootingDirection = (monsterAttacking.transform.position - transform.position);
        // The direction is flattened so the snowball's spawn rotation, like the body's turn,
        // ignores height difference.
        shootingDirection.y = 0;

        if (monsterAttacking != null && Vector3.Distance(monsterAttacking.transform.position, transform.position) < range)
        {
            transform.FindChild("tower_penguin").GetComponent<Animation>().Play("Penguin_Attack");
        }

        // Spawned one unit above the penguin, and given the monster's transform as its target.
        GameObject snowballInstance = Instantiate(snowball, transform.position + Vector3.up, Quaternion.LookRotation(shootingDirection, Vector3.up)) as GameObject;
        snowballInstance.GetComponent<Snowball>().target = monster.transform;
    }

    protected void Update()
    {
        if (monsterAttacking == null)
        {
            transform.FindChild("tower_penguin").GetComponent<Animation>().Play("Penguin_Idle");
        }

        if (monsterAttacking != null && Vector3.Distance(monsterAttacking.transform.position, transform.position) < range)
        {
            Vector3 shootingDirection = (monsterAttacking.transform.position - transform.position);
            shootingDirection.y = 0;
            Quaternion targetRotation = Quaternion.LookRotation(shootingDirection);

            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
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

    public override GameObject DetectTargetMonster()
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, range);

        List<GameObject> monsters = new List<GameObject>();

        foreach (Collider collider in colliders)
        {
            if (collider.CompareTag(this.monsterTag))
            {
                monsters.Add(collider.gameObject);
            }
        }

        GameObject target = null;
        float maxXPosition = float.NegativeInfinity;

        foreach (GameObject monster in monsters)
        {
            MonsterMovement movementComponent = monster.GetComponent<MonsterMovement>();
            // Picks the monster with the largest x, skipping any whose MonsterMovement has a
            // pending ReturnToNormalSpeed invoke. Example: candidates at x 3 (pending), 1 and 2
            // give the one at 2; if all are pending or none are in range it returns null. Ties
            // keep the first found because the comparison is strict.
            if (monster.transform.position.x > maxXPosition && !movementComponent.IsInvoking("ReturnToNormalSpeed"))
            {
                target = monster;
                maxXPosition = monster.transform.position.x;
            }
        }

        return target;
    }
}
