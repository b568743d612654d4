/*
 * Keeps achievements in a name-keyed table: Add registers an unearned entry, Earn stamps it with
 * UTC time, and the table round-trips through an Achievements XML element.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AchievementData : IXDocReadable, IXDocArchivable, IXDocWritable
{
    Dictionary<string, AchievementInfo> achievements = new Dictionary<string, AchievementInfo>();

    public AchievementData()
    {
    }

    public void Add(string name)
    {
        if (achievements.ContainsKey(name))
        {
            Debug.LogError("Duplicate Achievement created: " + name);
        }
        else
        {
            achievements.Add(name, new AchievementInfo());
        }
    }

    /// <summary>
    /// Returns true only on the first earn. An already-earned name returns false, and an unknown
    /// name also logs an error.
    /// </summary>
    public bool Earn(string name)
    {
        if (achievements.ContainsKey(name))
        {
            if (achievements[name].earned == false)
            {
                achievements[name].earned = true;
                achievements[name].timeEarned = DateTime.UtcNow;
                return true;
            }
            // Player already has this achievement
            return false;
        }
        else
        {
            Debug.LogError("Achievement not found: " + name);
        }
        return false;
    }

    public XElement ToXElement()
    {
        // The time is written in the round-trip format, which FromXElement parses back in any
        // culture; files written before it hold the culture's own format.
        var result = new XElement("Achievements",
            from a in achievements
            select new XElement("Achievement",
                new XAttribute("name", a.Key),
                new XAttribute("earned", a.Value.earned.ToString()),
                new XAttribute("timeEarned", a.Value.timeEarned.ToString("o"))
            )
        );

        return result;
    }

    public void FromXElement(XElement element)
    {
        // Descendants matches Achievement elements at any depth. A name already in the table, for
        // example from Add, makes Dictionary.Add throw.
        foreach (XElement a in element.Descendants("Achievement"))
        {
            string name = a.Attribute("name").Value;
            bool earned = bool.Parse(a.Attribute("earned").Value);
            DateTime timeEarned = DateTime.Parse(a.Attribute("timeEarned").Value);
            achievements.Add(name, new AchievementInfo(earned, timeEarned));
        }
    }
}
