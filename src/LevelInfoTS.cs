/*
 * Holds two static lookup tables for the rest of the game: scene number to room-level name, and
 * level name to the tower names that level offers. Both tables are rebuilt in Awake, so a
 * LevelInfoTS instance must have awoken before either static getter is called, because until then
 * the dictionaries are null. Typical use chains the two getters, turning a scene number into a
 * level name and that name into its tower list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfoTS : MonoBehaviour {

    /// <summary>
    /// Each list below belongs to one level. Later levels repeat the earlier towers and add new
    /// ones, so the set on offer only grows from room to room.
    /// </summary>
    List<string> BT;
    List<string> BN1;
    List<string> BN2;
    List<string> BN3;

    List<string> LN1;
    List<string> LN2;
    List<string> LN3;

    List<string> KN1;
    List<string> KN2;
    List<string> KN3;

    List<string> BTN1;
    List<string> BTN2;
    List<string> BTN3;

    List<string> AN1;
    List<string> AN2;
    List<string> AN3;

    List<string> GN1;
    List<string> GN2;
    List<string> GN3;
    

    /// <summary>
    /// These are static so the getters need no instance reference. Every Awake reassigns them, so
    /// the last instance to wake supplies the tables.
    /// </summary>
    static Dictionary<int, string> LevelInts;
    static Dictionary<string, List<string>> AvailableTowers;

    int numLevels = 16;

	// Use this for initialization
	void Awake () 
    {
        BT = new List<string>(){"Soldier"};
        BN1 = new List<string>() { "Soldier", "Penguin" };
        BN2 = new List<string>() { "Soldier", "Penguin" };
        BN3 = new List<string>() { "Soldier", "Penguin", "Teddy" };

        LN1 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks" };
        LN2 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks" };
        LN3 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck" };

        KN1 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck" };
        KN2 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot" };
        KN3 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot" };

        BTN1 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn" };
        BTN2 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn" };
        BTN3 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn" };

        AN1 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn", "Light House" };
        AN2 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn", "Light House" };
        AN3 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn", "Light House" };

        GN1 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn", "Light House", "Helicopter" };
        GN2 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn", "Light House", "Helicopter" };
        GN3 = new List<string>() { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Unicorn", "Light House", "Helicopter" };

        // Keys must match exactly, including case, because the default string comparer is used.
        // "attic1" is lowercase while the other rooms are capitalised.
        AvailableTowers = new Dictionary<string, List<string>>()
        {
            {"BedroomTutorial",BT},
            {"BedroomNight1",BN1},
            {"BedroomNight2",BN2},
            {"BedroomNight3",BN3},
            {"LivingRoom1",LN1},
            {"LivingRoom2",LN2},
            {"LivingRoom3",LN3},
            {"Kitchen1",KN1},
            {"Kitchen2",KN2},
            {"Kitchen3",KN3},
            {"Basement1",BTN1},
            {"Basement2",BTN2},
            {"Basement3",BTN3},
            {"attic1",AN1},
            {"attic2",AN2},
            {"attic3",AN3},
            {"Garage1",GN1},
            {"Garage2",GN2},
            {"Garage3",GN3}
        };

        // Covers scenes 6 through 24 only, three per room after the tutorial. For example, scene
        // 12 gives "LivingRoom3".
        LevelInts = new Dictionary<int, string>()
        {
            {6, "BedroomTutorial"},
            {7, "BedroomNight1"},
            {8, "BedroomNight2"},
            {9, "BedroomNight3"},
            {10, "LivingRoom1"},
            {11, "LivingRoom2"},
            {12, "LivingRoom3"},
            {13, "Kitchen1"},
            {14, "Kitchen2"},
            {15, "Kitchen3"},
            {16, "Basement1"},
            {17, "Basement2"},
            {18, "Basement3"},
            {19, "attic1"},
            {20, "attic2"},
            {21, "attic3"},
            {22, "Garage1"},
            {23, "Garage2"},
            {24, "Garage3"}
        };
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public static List<string> GetAvailableTowers(string LvlName)
    {
        // Throws KeyNotFoundException for an unknown name. It returns the stored list itself, so a
        // caller that modifies it changes what later lookups see. Example: "LivingRoom3" gives
        // five towers ending in Firetruck.
        return AvailableTowers[LvlName];
    }

    public static string GetLevelName(int sceneNumber)
    {
        // Any scene number outside 6–24, such as a menu scene, throws KeyNotFoundException.
        return LevelInts[sceneNumber];
    }
}
