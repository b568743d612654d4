/*
 * Drives one equipped power-up slot. Initialize binds it to a slot index, copies the power-up's
 * image and use count, and subscribes to its count-change delegate; OnDestroy unsubscribes. Each
 * frame, Update shows the cooldown and blocks the button until the power-up can be used again.
 * Count changes refresh the label from the stored PlayerPrefs count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the user interface of the power up buttons of the control and control boxes.
/// Used in PowerUpsViewController script which handles logic when power up buttons are pressed.
/// </summary>
public class PowerUpSlotViewController : MonoBehaviour
{
	public Text CountText;
    public Button ButtonComp;
    public Image CoolDownImage;

    public int SlotIndex { get; private set; }

    public void Initialize(int slotIndex)
    {
        PowerUp powerUp = PowerUpInventory.Instance.GetSlot(slotIndex);

        // An empty slot gets no image, label or subscription.
        if(powerUp == null)
            return;

        powerUp.CountChangedDelegate += OnSlotCountChanged;
        ButtonComp.GetComponent<Image>().sprite = powerUp.Image;
        CoolDownImage.sprite = powerUp.Image;
        CountText.text = powerUp.Uses.ToString();
        SlotIndex = slotIndex;
    }
    
    private void OnDestroy()
    {
        PowerUp powerUp = PowerUpInventory.Instance.GetSlot(SlotIndex);
        
        if(powerUp == null) return;
        
        powerUp.CountChangedDelegate -= OnSlotCountChanged;
    }

    public void Update()
    {
        PowerUp powerUp = PowerUpInventory.Instance.GetSlot(SlotIndex);

        if(powerUp != null && !powerUp.CanUse())
        {
            // Remaining share of the cooldown, so the overlay is full right after use and drains
            // to empty, the opposite of the PowerUpBtnController subclasses.
            CoolDownImage.fillAmount = powerUp.CooldownTimeRemaining/powerUp.CooldownTime;

            ButtonComp.interactable = false;
            CountText.text = powerUp.Uses.ToString();
        }
        else
        {
            CoolDownImage.fillAmount = 0.0f;
            ButtonComp.interactable = true;
        }
    }

    public void OnSlotCountChanged()
    {
        PowerUp powerUp = PowerUpInventory.Instance.GetSlot(SlotIndex);
        
        if(powerUp == null) return;
        
        // Reads the count stored under the power-up's own key; a missing key gives 0 and disables
        // the button.
        int count = PlayerPrefs.GetInt(powerUp.PlayerPrefID);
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
}
