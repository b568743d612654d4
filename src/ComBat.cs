/// <summary>
/// A monster type adding nothing to what MonsterBase already provides.
/// </summary>
public class ComBat : MonsterBase
{

}
