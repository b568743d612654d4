/// <summary>
/// A monster type that keeps all of MonsterBase's behaviour unchanged.
/// </summary>
public class Chatterbox : MonsterBase
{

}
