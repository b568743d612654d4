/*
 * Power-up saved under the "Sleepy Time Tea" key; Initialize raises the static
 * AnxietyCounter.maxAnxiety from 10 to 15 once, since later checks see 15 and skip.
 */
using System;
using UnityEngine;

[Serializable]
public class SleepyTimeTea : PowerUp
{
    float AnxietyIncrease;

    public SleepyTimeTea(float AnxietyIncrease = 5)
    {
        this.AnxietyIncrease = AnxietyIncrease;
    }

    public override string PlayerPrefID
    {
        get { return "Sleepy Time Tea"; }
    }

    public override void Initialize()
    {
        foreach (AnxietyCounter anxCounter in GameObject.FindObjectsOfType(typeof(AnxietyCounter)))
        {
            if (AnxietyCounter.maxAnxiety == 10)
            {
                AnxietyCounter.maxAnxiety += 5;
            }

        }
    }

}
