/// <summary>
/// A boss type inheriting every rule of BossBase without changes.
/// </summary>
public class DollBoss : BossBase
{

}
