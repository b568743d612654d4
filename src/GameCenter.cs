/*
 * Signs the local user in to the platform's social service at startup and only logs whether it
 * worked. One second of scaled time after the scene begins, it awards FirstOnesFree once, without
 * waiting for sign-in; the earn flag stops both the timer and any repeat. OnResetAchievements also
 * sets earn, so the delayed award no longer fires after it. OnAchievementsFetched only logs the
 * fetched list.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenter : MonoBehaviour
{
    public Texture GameCenterIcon;
    public float GCButtonXpos;
    public float GCButtonYpos;
    public float buttonSize;

    private float timer;
    private bool earn;  // prevents award from being awarded more than once
    /// <summary>
    /// Seconds of scaled time to wait, so fast-forward shortens the wait.
    /// </summary>
    private float earnDelay = 1.0f;

    void Start()
    {
        //Function is initialized at start
        Debug.Log( "Game Center - Start" );
        Social.localUser.Authenticate( OnAuthenticated );
        
    }

    void Update()
    {
        if (!earn)
        {
            if (timer >= earnDelay)
            {
                AchievementsManager.Award( AchievementsManager.FirstOnesFree );
                earn = true;
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
    }

    void OnAuthenticated(bool authenticated)
    {
        //Posts to log if login is successful or not
        if (authenticated)
        {
            Debug.Log( "Authenticated" );
        }
        else
        {
            Debug.Log( "Authentication Failed" );
        }
    }


    void OnResetAchievements(bool success)
    {
        if (success)
        {
            Debug.Log( "Achievements Reset" );
        }
        earn = true;
    }

    void OnAchievementsFetched(IAchievement[] achievements)
    {
        Debug.Log( "Got " + achievements.Length + " achievement instances" );
        string myAchievements = "My achievements:\n";
        foreach (var achievement in achievements)
        {
            // One tab-indented line per achievement: id, percent, completed flag and last reported
            // date.
            myAchievements += "\t" + achievement.id + " "
                + achievement.percentCompleted + " " + achievement.completed + " "
                + achievement.lastReportedDate + "\n";
        }

        Debug.Log( myAchievements );
    }

    void OnGUI()
    {
    }
}
