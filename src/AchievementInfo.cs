/*
 * Records whether one achievement is earned and when; new instances start unearned with DateTime's
 * default value.
 */
using System;

public class AchievementInfo
{
    public bool earned;
    public DateTime timeEarned;

    public AchievementInfo()
    {
        this.earned = false;
        this.timeEarned = new DateTime();
    }

    public AchievementInfo(bool earned, DateTime timeEarned)
    {
        this.earned = earned;
        this.timeEarned = timeEarned;
    }
}
