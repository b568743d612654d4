/*
 * A BossBase with no added behaviour; Flashlight skips objects that carry it.
 */
using UnityEngine;

public class RatTatTat : BossBase
{
}
