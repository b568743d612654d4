/*
 * Shows the anxiety level as a fill bar. It subscribes to AnxietyCounter's change event, turns
 * each integer reading into a fraction of AnxietyCounter.maxAnxiety, and then tints, resizes and
 * pulses the bar.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the user interface for the anxiety meter, bar, and background (at top left of room).
/// </summary>
public class AnxietyMeterViewController : MonoBehaviour
{
    public Image anxietyMeter;
    public Color StartingFillColor;
    public Color EndingFillColor;
    public Animator BarAnim;

    // Use this for initialization
    private void Start()
    {
        // Subscribed here and removed in OnDestroy, so the event never calls into a destroyed
        // meter.
        AnxietyCounter.instance.AnxietyChanged += OnAnxietyChanged;
    }
    private void OnDestroy()
    {
        AnxietyCounter.instance.AnxietyChanged -= OnAnxietyChanged;
    }

    void OnAnxietyChanged(int anxiety)
    {
        // Float division gives a 0-1 fraction; if maxAnxiety were 100, an anxiety of 25 would fill
        // a quarter of the bar.
        SetAnxiety((float)anxiety / AnxietyCounter.maxAnxiety);
    }

    /// <summary>
    /// This method handles updating the anxiety meter user interface in the room.
    /// It changes the size of the current-anxiety bar.
    /// </summary>
    /// <param name="fraction">Fills the anxiety meter based on a 0-1 scale.</param>
    public void SetAnxiety(float fraction)
    {
        // Color.Lerp clamps the fraction to 0-1, so the tint runs from StartingFillColor when calm
        // to EndingFillColor when full.
        anxietyMeter.color = Color.Lerp(StartingFillColor, EndingFillColor, fraction);

        BarAnim.SetTrigger("Changed");
        anxietyMeter.fillAmount = fraction;
    }
}
