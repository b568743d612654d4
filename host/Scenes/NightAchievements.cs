// What the night scenes hold for achievements: the achievements manager and the platform sign-in
// (GameCenter), a collider on Casey that counts taps, seven skateboards with their tracker (which
// outlives the night), the toaster in the kitchen and a hidden message in the basement.
using UnityEngine;

namespace Host
{
	public static class NightAchievements
	{
		[NightPart(50)]
		static void Build(NightScene night)
		{
			Kit.Obj("AchievementsManager").Add<AchievementsManager>();
			Kit.Obj("GameCenter").Add<GameCenter>();

			night.casey.Add<BoxCollider>();
			night.casey.Add<CaseyTouchTracker>();

			// The tracker keeps itself across scenes: one left from an earlier night stands for this
			// night's. It wakes before the boards, which ask it about themselves in Awake.
			if (GameObject.Find("ThatsAlotOfSkateboardTracker") == null)
				Kit.Obj("ThatsAlotOfSkateboardTracker").Add<ThatsAlotOfSkateboardAchievementTracker>();
			for (int i = 0; i < ThatsAlotOfSkateboardAchievementTracker.totalSkateboardsInGame; i++)
			{
				GameObject board = Kit.Obj("Skateboard " + i, new Vector3(-3f, 0f, i + 1f));
				board.Add<SpriteRenderer>().sprite = Kit.Sprite("Skateboard");
				board.Add<BoxCollider>().size = new Vector3(0.8f, 0.2f, 0.8f);
				board.Add<SkateboardTouched>().boardID = i;
			}

			if (night.data.room == "Kitchen")
			{
				GameObject toaster = Kit.Obj("Toaster", new Vector3(14f, 0f, 7f));
				toaster.Add<SpriteRenderer>().sprite = Kit.Sprite("Toaster");
				toaster.Add<BoxCollider>();
				toaster.Add<Animation>();
				Kit.Audio(toaster, "Toast Pop");
				toaster.Add<Toaster>();
			}
			if (night.data.room == "Basement")
			{
				GameObject message = Kit.Obj("Hidden Message", new Vector3(14f, 0f, 7f));
				message.Add<SpriteRenderer>().sprite = Kit.Sprite("Hidden Message");
				message.Add<HiddenMessagesAchievementTracker>();
			}
		}
	}
}
