/*
 * Base for a power-up button. Start reads the stored use count to set the label and enable the
 * button, and Update polls the subclass's cooldown each frame to fill the overlay image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the user interface for power up buttons (shows remaining uses/cooldown overlay)
/// Classes that inherit from PowerUpBtnController: FlashlightBtnController, FreezeBtnController, RewindBtnController.
/// </summary>
public class PowerUpBtnController : MonoBehaviour
{
    public string PlayerPrefID;
    public Button ButtonComp;
    public Text CountText;
    public Image CoolDownImage;

    private void Start()
    {
        CountCheck();
    }

    private void Update()
    {
        if(IsOnCoolDown())
        {
            CoolDownImage.fillAmount = GetCooldownFraction();
        }
        else
        {
            CoolDownImage.fillAmount = 0.0f;
        }
    }

    public void CountCheck()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a power-up with no stored count shows
        // 0 and is disabled.
        int count = PlayerPrefs.GetInt(PlayerPrefID);
        if (count <= 0)
        {
            ButtonComp.interactable = false;
            CountText.text = "0";
        }
        else
        {
            ButtonComp.interactable = true;
            CountText.text = count.ToString();
        }
    }
    /// <summary>
    /// The base defaults report no cooldown; subclasses override both methods.
    /// </summary>
    protected virtual bool IsOnCoolDown()
    {
        return false;
    }
    protected virtual float GetCooldownFraction()
    {
        return 0.0f;
    }
}
