/*
 * Keeps the coin counter text in step with CapManager's cap count through its change event, and
 * plays a glow whenever the count goes up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Assigns text and animations to the currency panel in the bottom left of the bedroom.
/// </summary>
public class CurrencyPanelViewController : MonoBehaviour
{

    public Text countText;
    public Animator GlowAnim;
    /// <summary>
    /// Starts at 0, so the first change to any positive count glows.
    /// </summary>
    private int previousCount;
    private static int GlowStateHash = Animator.StringToHash("Base.CoinCounterGlow");
    void Start()
    {
        CapManager.CapCountChanged += OnCapCountChanged;
        countText.text = CapManager.caps.ToString();
    }

    private void OnDestroy()
    {
        CapManager.CapCountChanged -= OnCapCountChanged;
    }

    private void OnCapCountChanged(int count)
    {
        if (previousCount < count)
        {
            // Skips the trigger while the glow state is already playing, so rapid gains do not
            // restart it.
            if (GlowAnim.GetCurrentAnimatorStateInfo(0).nameHash != GlowStateHash)
            {
                GlowAnim.SetTrigger("Glow");
            }

        }
        previousCount = count;
        countText.text = count.ToString();
    }

    public void ForceUpdate()
    {
        countText.text = CapManager.caps.ToString();
    }
}
