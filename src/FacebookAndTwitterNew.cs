/*
 * Button handlers for the social icons. The Facebook button signs in through the FacebookManager
 * singleton when no user is logged in and otherwise posts a general feed story. The Twitter button
 * opens TwitterURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookAndTwitterNew : MonoBehaviour
{
    public string FBURL = "https://m.social.example/midnightterrors";
    public string TwitterURL = "https://mobile.social.example/midnightdefense";

    public Button FBIcon;
    public Button TwitterIcon;

    //Facebook Code written for access of gamers phone to allow posting directly to FB
    public void facebookPressed(Button facebookButton)
    {
        // A first press only logs in; posting takes another press.
        if (!FB.IsLoggedIn)
        {
            FacebookManager.currentFacebookManager.LoginFacebook();
        }
        else
        {
            FacebookManager.currentFacebookManager.FBGeneralPost();
        }
    }

    public void twitterPressed(Button twitterPressedButton)
    {
        Application.OpenURL(TwitterURL);
    }
}
