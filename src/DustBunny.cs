/// <summary>
/// A monster type relying entirely on MonsterBase's inherited damage handling.
/// </summary>
public class DustBunny : MonsterBase
{
}
