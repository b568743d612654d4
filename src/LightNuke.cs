using UnityEngine;

public class LightNuke : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (Input.GetButtonDown("Fire2"))
	    {
	        NukeTheRoom();
	    }
	}

    void NukeTheRoom()
    {
        MonsterHealth[] allMonsters = (MonsterHealth[])FindObjectsOfType(typeof(MonsterHealth));

        foreach (MonsterHealth monster in allMonsters)
        {
            monster.DoDamage(10000.0f);
        }
    }
}
