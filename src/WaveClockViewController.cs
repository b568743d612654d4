/*
 * Turns the clock arrow from BeginRotation to EndRotation as MonsterCounter's totalCount rises
 * toward the night's TotalMonsters.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveClockViewController : MonoBehaviour
{
    public Image Arrow;
    public float BeginRotation = -90.0f;
    public float EndRotation = 50.0f;
    
    int TotalMonstersInRoom;
    int TotalCount;

    // Use this for initialization
    void Start () {

        Arrow.transform.localEulerAngles = new Vector3(0, 0, BeginRotation);
        TotalMonstersInRoom = NightManager.instance.night.TotalMonsters();
	}
	
	// Update is called once per frame
	void Update () {

        float fraction = (float)MonsterCounter.instance.totalCount / TotalMonstersInRoom;
        // Mathf.Lerp clamps the fraction; with 10 of 20 monsters and the default angles, the arrow
        // sits at -20 degrees.
        Arrow.transform.localEulerAngles= new Vector3(0, 0, Mathf.Lerp(BeginRotation, EndRotation, fraction));
    }
}
