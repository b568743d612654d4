/*
 * Power-up whose Initialize, which runs when the power-up is placed in a slot, subtracts
 * FiveMoreMinutesIncrease (default 5) from the linked wave's spawntime, but only while spawntime
 * is at least 20.
 */
using UnityEngine;

[System.Serializable]
public class FiveMoreMinutes : PowerUp
{
	private float FiveMoreMinutesIncrease;
	public RegularWave FiveMoreMinutesManager;
	public FiveMoreMinutes(float FiveMoreMinutesIncrease = 5f)
	{
		this.FiveMoreMinutesIncrease = FiveMoreMinutesIncrease;
	}

	public override string PlayerPrefID { get { return "Five More Minutes"; } }

	public override void Initialize ()
	{
		if (FiveMoreMinutesManager.spawntime >= 20f) {
			FiveMoreMinutesManager.spawntime -= FiveMoreMinutesIncrease;
		}
	}
}
