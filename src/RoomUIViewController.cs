/*
 * Runs the in-room pause menu and its navigation. Showing or hiding the menu also sets
 * OptionsManager's displayOptions, resume goes back through the control panel's settings toggle,
 * and every scene change first resets the time scale. The whole UI object deactivates itself once
 * the night ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomUIViewController : MonoBehaviour
{
    public GameObject PauseMenu;
    public ControlPanelViewController ControlPanel;

    public static bool Paused { get; set; }

    // Use this for initialization
    void Start ()
    {
        Paused = false;

	}
	
	// Update is called once per frame
	void Update ()
    {
        if (NightManager.instance != null && NightManager.instance.nightOver)
        {
            // Once the object is inactive, Update stops running, so this happens a single time.
            gameObject.SetActive(false);
        }
	}

    public void ShowPauseMenu()
    {
        PauseMenu.SetActive(true);
        OptionsManager.instance.displayOptions = true;
    }

    public void HidePauseMenu()
    {
        PauseMenu.SetActive(false);
        OptionsManager.instance.displayOptions = false;
    }

    public void RestartMenuBtnPressed()
    {
        // Time.timeScale persists across scene loads, so a paused game at scale 0 would otherwise
        // start the new scene frozen.
        Time.timeScale = 1f;

        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenuBtnPressed()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(0);
    }

    public void OptionsBtnPressed()
    {
        OptionsManager.instance.displayOptions = true;
    }

    public void OnStoreBtnPressed()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("Store");
    }

    public void OnLevelSelectBtnPressed()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("LevelSelect");
    }


    public void ResumeBtnPressed()
    {
        // Going through the settings toggle lets it unpause and restore the saved time scale.
        ControlPanel.OnSettingsBtnPressed(null);
        PauseMenu.SetActive(false);
    }
}
