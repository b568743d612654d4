/*
 * Wraps the Facebook SDK for sign-in, feed posts and demographic reporting behind a persistent
 * singleton. Awake starts FB.Init, and both OnInitComplete and LoginCallback lead to OnLoggedIn.
 * That method requests profile fields and, on the first connection, stores a timestamp and reports
 * connection details to Mixpanel and SplytManager. The posting methods share one feed story layout
 * and differ in message; FBGeneralPost and FBBeatLevelStarPost also count shares in PlayerPrefs
 * and report them. playerData is shared between OnLoggedIn and APIGetCallback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Facebook;

public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// FacebookManager singleton instance.
    /// </summary>
    public static FacebookManager currentFacebookManager;

    /// <summary>
    /// Set once FB.Init reports completion.
    /// </summary>
    protected bool facebookInit = false;
    /// <summary>
    /// Filled by APIGetCallback with "age" and "gender"; each OnLoggedIn call replaces it with a
    /// new dictionary.
    /// </summary>
    protected Dictionary<string, string> playerData;

    private void Awake()
    {
        //check Singloton
        if (currentFacebookManager == null)
        {
            currentFacebookManager = this;
            DontDestroyOnLoad(gameObject);
        }

        // Any instance other than the singleton destroys its GameObject.
        if (currentFacebookManager != this)
        {
            Destroy(gameObject);
        }

        if (!facebookInit)
        {
            InitFacebook();
        }
    }

    public void LoginFacebook()
    {
        if (!FB.IsLoggedIn)
        {
            // Asks for profile, email and publishing permissions; LoginCallback receives the
            // result.
            FB.Login("public_profile,email,publish_actions", LoginCallback);
            Debug.Log("Login called");
        }
    }

    public void LogoutFacebook()
    {
        FB.Logout();
        Debug.Log("Logout called");
    }

    /// <summary>
    /// The share counter and analytics are updated right after the FB.Feed call, whatever the
    /// post's outcome, since the callback only logs.
    /// </summary>
    public void FBGeneralPost()
    {
        FacebookDelegate resultPost = DefaultCallback;
        FB.Feed(FB.UserId, "https://www.social.example/MidnightTerrors", "Midnight Terrors", "Midnight Terrors: Don't Let the Bedbugs Bite", "I just played Midnight Terrors, are you also ready for a fright? Check it out it's a lot of fun.", "http://games.studio.example/midnightterrors/game-icon.png", string.Empty, string.Empty, string.Empty, string.Empty, null, resultPost);

        // PlayerPrefs.GetInt yields 0 for a missing key, so the first share stores 1.
        PlayerPrefs.SetInt("Facebook Shares", PlayerPrefs.GetInt("Facebook Shares") + 1);
        PlayerPrefs.Save();//Save Immediately

        var did = Mixpanel.DistinctID;
        var props = new Dictionary<string, System.Object>{
            { "Facebook Shares", PlayerPrefs.GetInt("Facebook Shares") }
        };
        Mixpanel.SendPeople(did, props);

        SplytManager.SendEvent("Shared on Facebook");
    }

    /// <summary>
    /// The anxiety value goes into the message as a bare number; this post is not counted as a
    /// share.
    /// </summary>
    public void FBBeatLevelPost(string beatLevel, int anxiety)
    {
        FacebookDelegate resultPost = DefaultCallback;
        FB.Feed(FB.UserId, "https://www.social.example/MidnightTerrors", "Midnight Terrors", "Midnight Terrors: Don't Let the Bedbugs Bite", "I just beat level " + beatLevel + " with only " +anxiety+ "! Think you can do better?", "http://games.studio.example/midnightterrors/game-icon.png", string.Empty, string.Empty, string.Empty, string.Empty, null, resultPost);
    }

    public void FBBeatLevelStarPost(string beatLevel, int stars)
    {
        FacebookDelegate resultPost;

        // One star gets a message without a count; any other value names the star count.
        if(stars == 1)
        {
            resultPost = DefaultCallback;
            FB.Feed(FB.UserId, "https://www.social.example/MidnightTerrors", "Midnight Terrors", "Midnight Terrors: Don't Let the Bedbugs Bite", "I just beat level " + beatLevel + "!  Think you can beat it?", "http://games.studio.example/midnightterrors/game-icon.png", string.Empty, string.Empty, string.Empty, string.Empty, null, resultPost);
        }
        else
        {
            resultPost = DefaultCallback;
            FB.Feed(FB.UserId, "https://www.social.example/MidnightTerrors", "Midnight Terrors", "Midnight Terrors: Don't Let the Bedbugs Bite", "I just beat level " + beatLevel + " with "+stars.ToString()+" stars! Think you can do better?", "http://games.studio.example/midnightterrors/game-icon.png", string.Empty, string.Empty, string.Empty, string.Empty, null, resultPost);
        }

        PlayerPrefs.SetInt("Facebook Shares", PlayerPrefs.GetInt("Facebook Shares") + 1);
        PlayerPrefs.Save();//Save Immediately

        var did = Mixpanel.DistinctID;
        var props = new Dictionary<string, System.Object>{
            { "Facebook Shares", PlayerPrefs.GetInt("Facebook Shares") }
        };
        Mixpanel.SendPeople(did, props);

        SplytManager.SendEvent("Shared on Facebook");
    }

    /// <summary>
    /// Not counted as a share and not reported to analytics.
    /// </summary>
    public void FBAchievementPost(string unlockedAchievement)
    {
        FacebookDelegate resultPost = DefaultCallback;
        FB.Feed(FB.UserId, "https://www.social.example/MidnightTerrors", "Midnight Terrors", "Midnight Terrors: Don't Let the Bedbugs Bite", "I just got the " + unlockedAchievement + " achievement in Midnight Terrors! Think you can get it to?", "http://games.studio.example/midnightterrors/game-icon.png", string.Empty, string.Empty, string.Empty, string.Empty, null, resultPost);
    }

    protected void InitFacebook()
    { 
        // OnInitComplete runs when the SDK is ready; OnHideUnity is called when the SDK hides or
        // shows the game.
        FB.Init(OnInitComplete, OnHideUnity);
    }

    protected void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in?" + FB.IsLoggedIn);
        // A session already logged in at startup is handled like a fresh login.
        if (FB.IsLoggedIn)
        {
            Debug.Log("Already logged in");
            OnLoggedIn();
        }

        facebookInit = true;
    }

    protected void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing" + isGameShown);
    }

    protected void OnLoggedIn()
    {
        playerData = new Dictionary<string, string>();
        Debug.Log("Logged in ID" + FB.UserId);
        // Requests id, gender, age range and locale; APIGetCallback fills playerData from the
        // reply.
        FB.API("/me?fields=id,gender,age_range,locale", Facebook.HttpMethod.GET, APIGetCallback);

        // First-connection reporting runs when no connection was ever recorded or the stored value
        // is "Connected Failed".
        if (!PlayerPrefs.HasKey("fbconnect") || PlayerPrefs.GetString("fbconnect") == "Connected Failed")
        {
            string gender;
            // TryGetValue leaves gender and age_range null when playerData has no such entry.
            playerData.TryGetValue("gender", out gender);
            string age_range;
            playerData.TryGetValue("age", out age_range);

            // Stores local time in year-month-day "T" hour:minute:second form, which also marks
            // the connection as recorded.
            PlayerPrefs.SetString("fbconnect", System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));

            var did = Mixpanel.DistinctID;
            var props = new Dictionary<string, System.Object>{
            { "Date:FaceBook Connect", PlayerPrefs.GetString("fbconnect", "Connect Failed")},
            { "Gender", gender },
            { "Age Range", age_range }
            };
            Mixpanel.SendPeople(did, props);

            // Removing before adding replaces any earlier value of the super property.
            Mixpanel.SuperProperties.Remove("Date: Facebook Connect");
            Mixpanel.SuperProperties.Add("Date: Facebook Connect", PlayerPrefs.GetString("fbconnect", "Connect Failed"));

            SplytManager.SendEvent("Connected to Facebook", new Dictionary<string, System.Object>()
            { 
                {"Time", PlayerPrefs.GetString("fbconnect", "Connect Failed")}
            });

            Mixpanel.SuperProperties.Remove("Demographic Data: User Type");
            Mixpanel.SuperProperties.Add("Demographic Data: User Type", "Facebook");

            PlayerPrefs.Save();
        }
    }

    protected void DefaultCallback(FBResult response)
    {
        Debug.Log(response.Text);
    }

    protected void LoginCallback(FBResult result)
    {
        // An error is logged; no logged-in user afterwards means the player cancelled; otherwise
        // OnLoggedIn runs.
        if (result.Error != null)
        {
            Debug.Log("Error Reponse:\n" + result.Error);
        }
    else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login cancelled by player!");
        }
        else
        {
            OnLoggedIn();
            Debug.Log("Login was successful!");
        }
    }

    protected void APIGetCallback(FBResult fbdata)
    {
        // The reply is JSON whose age_range is a nested object; its min field becomes an open
        // range, so min 21 is stored as "21+".
        var response = Facebook.MiniJSON.Json.Deserialize(fbdata.Text) as Dictionary<string, object>;
        var mindic = response["age_range"] as Dictionary<string, object>;
        object angeRange;
        mindic.TryGetValue("min", out angeRange);
        playerData.Add("age", angeRange.ToString() + "+");
        playerData.Add("gender", response["gender"].ToString());
    }
}
