/*
 * Awards Ouch when the object is clicked ten times with no gap of a second or more between clicks.
 * Each click restarts the one-second window, and the script disables itself after awarding.
 */
using UnityEngine;

public class CaseyTouchTracker : MonoBehaviour
{
    private int touchCount;
    private float resetTimer;
    private float resetTime = 1.0f;

	void Start ()
    {
    
    }
	
	void Update()
    {
        if (resetTimer >= resetTime)
        {
            touchCount = 0;
            resetTimer = 0.0f;
        }
        else
        {
            resetTimer += Time.deltaTime;
        }
    }

    void OnMouseDown()
    {
        touchCount++;
        resetTimer = 0.0f;

        if (touchCount == 10)
        {
            AchievementsManager.Award( AchievementsManager.Ouch );
            enabled = false;
        }
    }
}
