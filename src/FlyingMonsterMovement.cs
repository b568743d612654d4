/*
 * Movement for flying monsters, adding nothing to MonsterMovement's inherited behaviour.
 */
using UnityEngine;

public class FlyingMonsterMovement : MonsterMovement
{
}
