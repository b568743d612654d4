/*
 * Monster that awards an achievement on death if every direct tower attack it took came from a
 * Soldier, including when it took none.
 */
using UnityEngine;

public class Tortoiseshell : MonsterBase
{
	private bool OnlySoldierDamage = true;
	
	public override void TowerAttack(TowerBase tower)
	{
		base.TowerAttack(tower);
		
		if(!(tower is Soldier)) {
			OnlySoldierDamage = false;
		}
	}

	public override void OnDeath()
	{
		base.OnDeath();
		if(OnlySoldierDamage) {
			AchievementsManager.Award(AchievementsManager.ThatOneKidWhoCouldntMaze);
		}
	}
}
