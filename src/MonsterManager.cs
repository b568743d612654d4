/*
 * Holds one persistent lookup from string keys to monster prefabs, filled from the serialized
 * monsterUnlocks list in Awake and read through GetPrefab.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * This implementation is mostly string based.
 * Chose the ability to know statically whether something has unlocked over the ability to create
 * new monsters via items or events, because this will be faster.  Basically,
 * strings, even at small sizes, are bad for performance if spam matching is required.
 * Thus, this will only work if we first pregenerate a list of monster strings/ids that have the possibility
 * of appearing in the game, i.e. item based or event based unlocks will not work without
 * ensuring that the lists are populated BEFORE the ids are requested.
 */

/// <summary>
/// Monster manager searches for monsters of a particular sort.
/// </summary>
public class MonsterManager : MonoBehaviour
{
	//The static manager
	public static MonsterManager instance;
	
	//The monster unlocks
	public Monster[] monsterUnlocks;
	
	//The mons, associated from each monster unlock
	public Dictionary<string, GameObject> monsters = new Dictionary<string, GameObject> ();

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			// Destroy takes effect at the end of the frame, so a duplicate still runs the rest of
			// Awake.
			Destroy (gameObject);
		}

		//Initialize monster dictionary:
		foreach (Monster m in monsterUnlocks)
		{
			// A repeated key overwrites the earlier entry, so the last one in the list wins.
			monsters [m.key] = m.prefab;
		}
		//Keep entire thing around
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Gets the prefab.
	/// </summary>
	/// <returns>The prefab.</returns>
	/// <param name="key">Key.</param>
	public GameObject GetPrefab (string key)
	{
		// Unknown keys log a warning and return null, so callers must handle a missing prefab; a
		// null key makes ContainsKey throw.
		if (!monsters.ContainsKey (key))
		{
			Debug.LogWarning ("Given key not found in monster dictionary: " + key);
			return null;
		}

		return monsters [key];
	}
}
