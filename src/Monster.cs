/*
 * Serializable key and prefab pair, listed in MonsterManager.monsterUnlocks.
 */
using UnityEngine;

/// <summary>
/// Monster.
/// </summary>
[System.Serializable]
public class Monster
{
	public string key;
	public GameObject prefab;
}
