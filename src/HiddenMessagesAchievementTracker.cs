/*
 * Awards HiddenMessages once its object has existed for ten seconds of scaled time, then destroys
 * the object so the award is attempted only once per instance.
 */
using UnityEngine;

public class HiddenMessagesAchievementTracker : MonoBehaviour
{
    private float timeElapsed = 0.0f;
    private float timeTillEarned = 10.0f;

	void Start()
    {
	
	}
	
	void Update()
    {
        if (timeElapsed >= timeTillEarned)
        {
            AchievementsManager.Award( AchievementsManager.HiddenMessages );
            Destroy( gameObject );
        }
        else
        {
            timeElapsed += Time.deltaTime;
        }
	}
}
