/// <summary>
/// A boss type using BossBase's slowing resistance and splash immunity unchanged.
/// </summary>
public class CoatBoss : BossBase
{
}
