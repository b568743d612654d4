/*
 * Counts monster deaths up to a cap taken from the NightManager's current night and shows the
 * count as an on-screen label.
 */
using UnityEngine;

/// <summary>
/// Monster counter.
/// </summary>
public class MonsterCounter : MonoBehaviour
{
	//How many monsters have died
	public int deadMonsters;
	
	//How many monsters have been spawned, theoretically might not be this far along with the spawning
	public int totalCount;

	//The NIGHTMANAGER we rely on for knowing how many monsters are in our wave
	private NightManager nightManager;
	
	//INSTANCE is our persistant singleton, for easy access
	public static MonsterCounter instance;

	//The monster cap
	public int monsterCap = int.MaxValue;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		nightManager = FindObjectOfType<NightManager>();
		// Requires a NightManager in the scene; the cap replaces the int.MaxValue default.
		monsterCap = nightManager.night.TotalMonsters();
	}
	
	/// <summary>
	/// Increment this instance, assuming spawns have started, which is signaled by this call being made.
	/// </summary>
	public void Increment ()
	{
		// At the cap both counters stop, e.g. with a cap of 10 the eleventh call leaves
		// deadMonsters at 10.
		if (deadMonsters >= monsterCap)
		{
			return;
		}
		deadMonsters++;
		totalCount++;
	}

	public void Reset()
	{
		// Only deadMonsters is cleared; totalCount keeps counting across resets.
		deadMonsters = 0;
	}
	
	private void OnGUI ()
	{
		GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.9f, Screen.width, Screen.height), deadMonsters.ToString ());
	}
}
