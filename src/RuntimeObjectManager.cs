using UnityEngine;

public class RuntimeObjectManager : MonoBehaviour 
{
	private static RuntimeObjectManager instance;
	
	public Transform monsterParent, towerParent;
	
	public static Transform MonsterParent { get { Debug.Log (instance == null ? "NULL" : instance.ToString ()); return instance.monsterParent; } }
	public static Transform TowerParent { get { return instance.towerParent; } }
	
	private void Awake()
	{
		if (instance == null)
			instance = this;
		
		// this fixes the problem with not finding the parents on mute, 
		// where another instance is created, but kept during the scene-load.
		// with other checks, the 'second' instance doesn't assign a value
		// to its 'instance' variable
		if (instance == this) 
			DontDestroyOnLoad (gameObject);
		else
			Destroy (gameObject);
	}
	
	public static GameObject NewRuntimeTower(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		GameObject tower = Instantiate (prefab, position, rotation) as GameObject;
		tower.transform.parent = instance.towerParent;
		return tower;
	}
	
	public static GameObject NewRuntimeMonster(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		GameObject monster = Instantiate (prefab, position, rotation) as GameObject;
		monster.transform.parent = instance.monsterParent;
		return monster;
	}
}
