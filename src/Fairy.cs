/// <summary>
/// A monster type that inherits all its behaviour from MonsterBase.
/// </summary>
public class Fairy : MonsterBase
{

}
