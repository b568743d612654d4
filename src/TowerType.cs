/// <summary>
/// Enumerates the tower kinds plus an Empty value, with implicit values 0 through 8 in declaration
/// order.
/// </summary>
public enum TowerType
{
    Soldier,
    Penguin,
    Teddy,
    Blocks,
    Robot,
    Helicopter,
    Firetruck,
    Unicorn,
    Empty,
}
