/// <summary>
/// A monster type declaring no members of its own beyond MonsterBase.
/// </summary>
public class Gool : MonsterBase
{

}
