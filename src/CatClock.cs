/*
 * Divides each animation state's speed by the time scale so the clock keeps real-time pace: at 5x
 * the speed is 0.2. It skips this step at time scale 0.
 */
using UnityEngine;

public class CatClock : MonoBehaviour
{
    void Start()
    {
    
    }

    void Update()
    {
        foreach (AnimationState state in GetComponent<Animation>())
		{
			if (Time.timeScale != 0)
			{
				state.speed = (1 / Time.timeScale);
			}
		}
        transform.GetComponent<Animation>().Play();
    }
}
