/*
 * Monster type that inherits all of its behaviour unchanged from MonsterBase.
 */
using UnityEngine;

public class RockingHorseMonster : MonsterBase
{
}
