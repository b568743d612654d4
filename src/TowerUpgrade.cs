/*
 * Holds one step of a tower's upgrade path; `ApplyUpgrade` buys it and applies it to the tower.
 */
using System;
using UnityEngine;

[Serializable]
public class TowerUpgrade
{
	public int activeLight;
	public float rateOfFireReduction;
	public int cost;
	
	public bool ApplyUpgrade(TowerBase tower)
	{
		if(CapManager.Buy(cost)) {
			// Example: `fireDelay` 1.0 with a reduction of 0.2 becomes 0.8. Adding the price to
			// `cost` raises the later sell refund.
			tower.fireDelay *= (1-rateOfFireReduction);
			tower.cost += cost;

			if (tower.towerName == "Light House") {
				// Swaps the visible Light House sprite from index `upgradeCount` to the next one;
				// `upgradeCount` itself isn't changed here.
				tower.transform.GetChild (0).transform.GetChild (tower.upgradeCount).GetComponent<SpriteRenderer> ().enabled = false; 
				tower.transform.GetChild (0).transform.GetChild (tower.upgradeCount + 1).GetComponent<SpriteRenderer> ().enabled = true; 
			}


			return true;
		}
		return false;
	}
}
