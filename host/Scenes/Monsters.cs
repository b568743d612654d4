// The monster prefabs MonsterManager hands out by key.
using UnityEngine;

namespace Host
{
	public static class Monsters
	{
		public static Monster[] All()
		{
			return new Monster[0];
		}
	}
}
