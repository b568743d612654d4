/*
 * Adds nothing to MonsterBase, but as a distinct type its kills are reported separately through
 * GetType.
 */
using UnityEngine;

public class SockWorm : MonsterBase
{

}
