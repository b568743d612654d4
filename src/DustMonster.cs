/// <summary>
/// A monster type with no members beyond those of MonsterBase.
/// </summary>
public class DustMonster : MonsterBase
{

}
