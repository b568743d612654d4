/*
 * Monster with a second animated sprite. It caches that Animator after base Awake and mirrors
 * every slow-down and speed-up onto it.
 */
using UnityEngine;

public class Spider : MonsterBase {
	public GameObject otherSpriteChild;
	protected Animator otherSpriteAnim;

	protected override void Awake () {
		base.Awake();

		otherSpriteAnim = otherSpriteChild.GetComponent<Animator>();
	}

	public override void OnSlowDown(float slowFactor)
	{
		base.OnSlowDown(slowFactor);
		otherSpriteAnim.speed = slowFactor;
	}

	public override void OnSpeedUp()
	{
		base.OnSpeedUp();
		otherSpriteAnim.speed = 1;
	}
}
