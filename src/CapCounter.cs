/*
 * Seeds the shared CapManager count when the scene awakes, overwriting any earlier value. It then
 * polls the count every frame. The first time the player saves up enough to buy another toy, it
 * fires a one-time tutorial hint and advances the tracked tutorial step.
 */
using UnityEngine;
using System.Collections.Generic;

public class CapCounter : MonoBehaviour
{


    public int startingCaps = 100;

    public Texture2D errorMessageBackground;

    public bool infiniteDevMoneyz;

    private string capCountString = string.Empty;

    TextMesh capsTextMesh;

    bool tutorialHint;

    private UIElement piggyBank;

    void Awake()
    {
        // The dev option replaces the starting amount with a very large one.
        if (infiniteDevMoneyz)
            startingCaps = 1073741823;

        CapManager.caps = startingCaps;
    }

    // Use this for initialization
    void Start()
    {
    }

    int oldCapsCount;
    int frameCounter;
    private Animator capAnim;

    // Update is called once per frame
    void Update()
    {
        // oldCapsCount starts at 0, so the first frame only records the seeded amount.
        if (oldCapsCount != CapManager.caps)
        {
            // Fires once, when caps rise from between 1 and 5 to 6 or more (for example 4 to 7); a
            // jump from 0, as on the first frame, does not count.
            if (!tutorialHint && oldCapsCount < 6 && oldCapsCount > 0 && CapManager.caps >= 6)
            {
                tutorialHint = true;
                Tutorial tutorial = FindObjectOfType<Tutorial>();
                if (tutorial != null && tutorial.tutorialMessages.Length > 0)
                {
                    tutorial.Speak("Good job!\nYou have enough\ncoins to buy\nanother\ntoy.");

                    // The step advances only if the previous recorded step was the second soldier
                    // placement.
                    if (PlayerPrefs.GetString("TutorialLastStep") == "Second Soldier Placed")
                    {
                        PlayerPrefs.SetString("TutorialLastStep", "Destroyed Enough Monsters to Buy");

                        var DistinctID = Mixpanel.DistinctID;
                        var properties = new Dictionary<string, System.Object>{
                            { "Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep") }
                    };
                        Mixpanel.SendPeople(DistinctID, properties);

                        PlayerPrefs.Save();
                    }
                }
            }

            oldCapsCount = CapManager.caps;
        }
    }
}
