/*
 * Holds the player's caps as static state. Its methods change the count and raise CapCountChanged
 * with the new total after each successful change.
 */
using UnityEngine;

public static class CapManager
{
    public static System.Action<int> CapCountChanged;

    public static int caps = 1000;

    public static float percentageBack = 0.8f;

    //Sell a tower.
    public static bool Sell(int cost)
    {
        // Selling is refused once the night is over, leaving caps unchanged.
        if (NightManager.instance.nightOver)
            return false;
        caps += cost;
        RaiseCapCountChanged();
        return true;
    }

    //Buy a new tower.
    public static bool Buy(int cost)
    {
        // Buy and Upgrade both allow spending down to exactly zero; only Buy adds the cost to
        // SplytManager.totalCapsUsed.
        if (cost <= caps)
        {
            SplytManager.totalCapsUsed += cost;
            caps -= cost;
            RaiseCapCountChanged();
            return true;
        }
        else
        return false;
    }

    //Upgrade a tower.
    public static bool Upgrade(int cost)
    {
        if (cost <= caps)
        {
            caps -= cost;
            RaiseCapCountChanged();
            return true;
        }
        else
        return false;
    }

    /// <summary>
    /// Adds without any checks, so a negative amount lowers the count.
    /// </summary>
    public static void Increase(int amount)
    {
        caps += amount;
        RaiseCapCountChanged();
    }

    static void RaiseCapCountChanged()
    {
        if (CapCountChanged != null)
            CapCountChanged(caps);
    }

}
