/*
 * Scene singleton that holds inspector-set prefabs, icons, sprites and descriptions for each tower
 * type. Awake builds static tables from them: a description dictionary keyed by display name and a
 * list of Tower records. Static GetDesc and GetTower read those tables by name, and SendTowers
 * hands out the list, so all three need Awake to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TowerData : MonoBehaviour {
    public static TowerData Instance;

    public GameObject SoldierPrefab;
    public Texture SoldierIcon;
    public Sprite SoldierSprite;

    public GameObject PenguinPrefab;
    public Texture PenguinIcon;
    public Sprite PenguinSprite;

    public GameObject TeddyPrefab;
    public Texture TeddyIcon;
    public Sprite TeddySprite;

    public GameObject BlocksPrefab;
    public Texture BlocksIcon;
    public Sprite BlocksSprite;

    public GameObject FiretruckPrefab;
    public Texture FiretruckIcon;
    public Sprite FiretruckSprite;

    public GameObject RobotPrefab;
    public Texture RobotIcon;
    public Sprite RobotSprite;

    public GameObject HelicopterPrefab;
    public Texture HelicopterIcon;
    public Sprite HelicopterSprite;

    public GameObject UnicornPrefab;
    public Texture UnicornIcon;
    public Sprite UnicornSprite;

    public GameObject LightHousePrefab;
    public Texture LightHouseIcon;
    public Sprite LightHouseSprite;

    /// <summary>
    /// Keys match the Tower names used in Awake, including the space in "Light House"; the Blocks
    /// entry comes from BlockDesc.
    /// </summary>
    private static Dictionary<string, string> TowerDesc; //lookup table for tower descriptions
    public string SoldierDesc;
    public string PenguinDesc;
    public string TeddyDesc;
    public string BlockDesc;
    public string FiretruckDesc;
    public string RobotDesc;
    public string HelicopterDesc;
    public string UnicornDesc;
    public string LightHouseDesc;

    private Tower Soldier;
    private Tower Penguin;
    private Tower Teddy;
    private Tower Blocks;
    private Tower Firetruck;
    private Tower Robot;
    private Tower Helicopter;
    private Tower Unicorn;
    private Tower LightHouse;

    private static List<Tower> Towers;
    private static Dictionary<string, Single> Prices;

    private void Awake() {
        //Initialize descriptions here
        Dictionary<string, string> descriptions = new Dictionary<string, string>();
        // Dictionary.Add throws on a repeated key, so each name can be added only once.
        descriptions.Add("Soldier", SoldierDesc);
        descriptions.Add("Penguin", PenguinDesc);
        descriptions.Add("Teddy", TeddyDesc);
        descriptions.Add("Blocks", BlockDesc);
        descriptions.Add("Firetruck", FiretruckDesc);
        descriptions.Add("Robot", RobotDesc);
        descriptions.Add("Helicopter", HelicopterDesc);
        descriptions.Add("Unicorn", UnicornDesc);
        descriptions.Add("Light House", LightHouseDesc);

        TowerDesc = descriptions;

        // Every instance rebuilds the static tables before the singleton check below, so a second
        // TowerData replaces them with its own inspector values before its GameObject is
        // destroyed.
        Towers = new List<Tower>();
        Soldier = new Tower("Soldier", false, SoldierPrefab, SoldierIcon, 6, SoldierSprite, 50);
        Towers.Add(Soldier);

        Penguin = new Tower("Penguin", false, PenguinPrefab, PenguinIcon, 10, PenguinSprite, 100);
        Towers.Add(Penguin);

        Teddy = new Tower("Teddy", false, TeddyPrefab, TeddyIcon, 12, TeddySprite, 150);
        Towers.Add(Teddy);

        Blocks = new Tower("Blocks", false, BlocksPrefab, BlocksIcon, 2, BlocksSprite, 200);
        Towers.Add(Blocks);

        Firetruck = new Tower("Firetruck", false, FiretruckPrefab, FiretruckIcon, 14, FiretruckSprite, 250);
        Towers.Add(Firetruck);

        Robot = new Tower("Robot", false, RobotPrefab, RobotIcon, 16, RobotSprite, 300);
        Towers.Add(Robot);

        Unicorn = new Tower("Unicorn", false, UnicornPrefab, UnicornIcon, 30, UnicornSprite, 400);
        Towers.Add(Unicorn);
        
        LightHouse = new Tower("Light House", false, LightHousePrefab, LightHouseIcon, 15, LightHouseSprite, 450);
        Towers.Add(LightHouse);

        // Helicopter is added last, so the list follows this insertion order, not the order of the
        // fields or of the final argument.
        Helicopter = new Tower("Helicopter", false, HelicopterPrefab, HelicopterIcon, 18, HelicopterSprite, 350);
        Towers.Add(Helicopter);

        if (Instance == null) {
            Instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    public List<Tower> SendTowers() {
        // Returns the static list itself, so changes a caller makes are seen by GetTower.
        return Towers;
    }

    public static string GetDesc(string name) {
        // An unknown name throws KeyNotFoundException.
        return TowerDesc[name];
    }

    public static Tower GetTower(string name) {
        int i = 0;
        for (i = 0; i < Towers.Count; i++) {
            if (Towers[i].key == name) {
                break;
            }
        }
        // With no match the loop leaves i equal to Towers.Count, and the indexer throws
        // ArgumentOutOfRangeException.
        return Towers[i];
    }
}
