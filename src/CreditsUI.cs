/*
 * The main menu button handler loads scene index 0; the button passed in is not used.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsUI : MonoBehaviour
{

    // Dummy buttons
    public Button mainMenuButton;

    // Dummy texts
    public Text mainMenuText;

    void Start()
    {
    }
    void Update()
    {
    }

    public void mainMenuButtonPressed(Button mainMenuButton)
    {
        Application.LoadLevel( 0 );
    }
}
