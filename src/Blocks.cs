/*
 * A tower that never attacks: its fixed-step and attack hooks are overridden empty, so any base
 * behaviour there is skipped, and it plays its sound once, on its first placed frame.
 */
using UnityEngine;

public class Blocks : TowerBase {
    public float rotationSpeed = 60.0f;

    GameObject monsterAttacking;
    int count = 0;

    protected override void FixedUpdate()
    {

    }

   public override void AttackMonster(GameObject monster) { }

    protected void Update()
    {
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
    
}
