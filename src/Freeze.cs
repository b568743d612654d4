/*
 * Power-up that, when activated, sets the speed of every MonsterMovement to zero for
 * freezeDuration seconds (default 3) at full tint, forcing out any slow already running, then
 * counts the use.
 */
using UnityEngine;

[System.Serializable]
public class Freeze : PowerUp
{
	public float freezeDuration;

	public Freeze(float freezeDuration = 3f)
	{
		this.freezeDuration = freezeDuration;
	}

	public override string PlayerPrefID { get { return "Flash Freeze"; } }
	
	protected override void Activate ()
	{
		foreach(MonsterMovement movement in GameObject.FindObjectsOfType<MonsterMovement>())
		{
			if(movement != null)
			{
				movement.SlowDown(0f, freezeDuration, 1f, true);
			}
		}
		SplytManager.totalFreezeUsed++;
	}
}
