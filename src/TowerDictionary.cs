/// <summary>
/// A count table keyed by tower type, starting each of the nine tower classes at zero.
/// </summary>
public class TowerDictionary : ClassCountDictionary
{
    public TowerDictionary() : base()
    {
        Add(typeof(Blocks), 0);
        Add(typeof(FireTruck), 0);
        Add(typeof(Helicopter), 0);
        Add(typeof(NightLight), 0);
        Add(typeof(Penguin), 0);
        Add(typeof(Robot), 0);
        Add(typeof(Soldier), 0);
        Add(typeof(Teddy), 0);
        Add(typeof(Unicorn), 0);
    }
}
