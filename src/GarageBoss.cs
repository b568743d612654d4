/// <summary>
/// A boss type that takes all its behaviour from BossBase.
/// </summary>
public class GarageBoss : BossBase
{
}
