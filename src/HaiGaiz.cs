/// <summary>
/// A monster type using MonsterBase's behaviour as it stands, unchanged.
/// </summary>
public class HaiGaiz : MonsterBase
{
}
