/// <summary>
/// A monster type with no overrides, behaving exactly like MonsterBase.
/// </summary>
public class Jester : MonsterBase
{
}
