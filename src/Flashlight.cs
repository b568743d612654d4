/*
 * Power-up that, when activated, deals its damage to every MonsterHealth in the scene except those
 * on objects that carry a BossBase, then adds one to the analytics flashlight counter.
 */
using UnityEngine;

[System.Serializable]
public class Flashlight : PowerUp
{
	public float damage = 1000000000000f;

	public override string PlayerPrefID { get { return "Flashlight"; } }
	
	protected override void Activate ()
	{
		foreach(MonsterHealth health in GameObject.FindObjectsOfType<MonsterHealth>())
		{
			if(health.gameObject.GetComponent<BossBase>() != null)
			{
				continue;
			}
			if(health != null)
			{
				health.DoDamage(damage);
			}
		}
		SplytManager.totalFlashlightsUsed++;
	}
}
