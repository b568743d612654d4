/*
 * Builds the tower set for the current scene and answers per-tower unlock state, prefab, icon and
 * cost by key. Start replaces the inspector list with the selected towers, except in the two
 * opening bedroom scenes, then copies each unlocked Tower into dictionaries that the getters read.
 * Duplicates destroy themselves and OnDestroy clears the instance for the next scene's manager.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Tower {
	public string key;
	public bool value;
	public GameObject prefab;
	public Texture icon;
	public int cost;
	public Sprite sprite;
	public int price;

	public Tower(string Key, bool Value, GameObject Prefab, Texture Icon, int Cost, Sprite _sprite, int _price) {
		key = Key;
		value = Value;
		prefab = Prefab;
		icon = Icon;
		cost = Cost;
		sprite = _sprite;
		price = _price;
	}
}

public class TowerManager : MonoBehaviour {
	public static TowerManager instance;
	
	public GameObject towerUIBase;
	
	public Tower[] towerUnlocks;
	public float iconWidth = 0.12f;
	public Vector2 iconPosition = new Vector2(0.3f, 0.9f);

	private
	Dictionary<string, bool> unlocks = new Dictionary<string, bool>();
	private
	Dictionary<string, GameObject> towers = new Dictionary<string, GameObject>();
	private
	Dictionary<string, Texture> icons = new Dictionary<string, Texture>();
	private 
	Dictionary<string, int> costs = new Dictionary<string, int>();

	void Awake() {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
			return;
		}
	}

	// Use this for initialization
	void Start () {
		List<string> parsedSelectedTowers = TowerSelector.ParseSelectedTowers();
		if (parsedSelectedTowers != null && Application.loadedLevelName != "BedroomTutorial" && Application.loadedLevelName != "BedroomNight1") {
			towerUnlocks = new Tower[parsedSelectedTowers.Count];
			int t = 0;
			foreach (string s in parsedSelectedTowers) {
				towerUnlocks[t] = TowerData.GetTower(s);
				towerUnlocks[t].value = true;
                t++;
            }
        }

		int numUnlocked = 0;
		foreach (Tower tower in towerUnlocks) {
			if (tower.value)
				numUnlocked++;
		}

		// With iconWidth 0.12, iconPosition.x 0.3 and four unlocked towers, xOffset is 1 - 0.12 *
		// 3.7 = 0.556; the screen checks below scale the product by 1.2 or 1.25.
		float xOffset = 1 - iconWidth * (numUnlocked - iconPosition.x);
		float diagInches = 7f;

		// Screen.dpi is 0 when unknown, keeping the 7 inch default; 1920 by 1080 pixels at 320 dpi
		// gives about 6.9 inches and the 1.2 factor.
		if(Screen.dpi > 0f){
			diagInches = Mathf.Sqrt(Mathf.Pow ((Screen.height / Screen.dpi), 2) + Mathf.Pow((Screen.width / Screen.dpi), 2));
		}
		
		if(diagInches <= 5f){
			xOffset = 1 - iconWidth * (numUnlocked - iconPosition.x) * 1.25f;
		}else if(diagInches <= 7f){
			xOffset = 1 - iconWidth * (numUnlocked - iconPosition.x) * 1.2f;
		}	

		Transform towerUICamera = GameObject.Find("UI Camera").transform;

		// Only unlocked towers enter the dictionaries, so the getters throw KeyNotFoundException
		// for other keys; Unlock adds to unlocks only.
		foreach (Tower t in towerUnlocks) {
			if (t.value) {
				unlocks[t.key] = t.value;
				towers[t.key] = t.prefab;
				icons[t.key] = t.icon;
				costs[t.key] = t.cost;
			}
		}
	}

	public void Unlock(string towerName) {
		unlocks[towerName] = true;
	}

	public void Lock(string towerName) {
		unlocks[towerName] = false;
	}

	public void LockAll() {
		// Keys are copied first because writing through the indexer while enumerating the live
		// Keys collection invalidates the enumerator.
		foreach(string key in new List<string>(unlocks.Keys)) {
			unlocks[key] = false;
		}
	}

	public bool IsUnlocked(string key) {
		return unlocks[key];
	}

	public GameObject GetPrefab(string key) {
		return towers[key];
	}

	public Texture GetIcon(string key) {
		return icons[key];
	}

	public int GetCost(string key) {
		return costs[key];
	}

	void OnDestroy() {
		if (instance == this)
			instance = null;
	}
}
