// Scene 4, "towerSelector": choosing up to five toys and two power-ups before a night. Four frames
// (picture button "itemN" for the description, status button "statusN" to add or drop, name, cost,
// price marks), the five chosen-toy icons and two power-up icons, the step image that switches
// toys and power-ups, the arrows, Play, help, back and menu. PowerUpData comes first: its Start
// fills the list TowerSelector's Start reads; TowerData sits beside TowerSelector, which gets it.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class TowerSelectScene
	{
		[Scene("towerSelector")]
		static void Build(string sceneName)
		{
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);

			PowerUpData powerUps = Kit.Obj("PowerUpData").Add<PowerUpData>();
			powerUps.FlashFrameSprite = Kit.Sprite("Flashlight Frame");
			powerUps.FlashIconSprite = Kit.Sprite("Flashlight");
			powerUps.FlashDesc = "Lights up the room and hurts every monster.";
			powerUps.FreezeFrameSprite = Kit.Sprite("Freeze Frame");
			powerUps.FreezeIconSprite = Kit.Sprite("Freeze");
			powerUps.FreezeDesc = "Stops every monster for a while.";
			powerUps.RewindFrameSprite = Kit.Sprite("Rewind Frame");
			powerUps.RewindIconSprite = Kit.Sprite("Rewind");
			powerUps.RewindDesc = "Sends the monsters back to where the wave began.";
			Kit.Obj("LevelInfo").Add<LevelInfoTS>();

			Canvas canvas = Kit.Canvas("Tower Select Canvas");
			Transform c = canvas.transform;
			BuildToys(canvas.gameObject.Add<TowerData>());
			TowerSelector ts = canvas.gameObject.Add<TowerSelector>();

			ts.LockIcon = Kit.Sprite("Lock");
			ts.UnchosenIcon = Kit.Sprite("Unchosen");
			ts.CantChooseIcon = Kit.Sprite("Cant Choose");
			ts.UnchosenPowerupIcon = Kit.Sprite("Unchosen Power-up");
			ts.GrayFrame = Kit.Sprite("Gray Frame");
			ts.BlueFrame = Kit.Sprite("Blue Frame");
			ts.RedFrame = Kit.Sprite("Red Frame");
			ts.togglePowerUp = new[] { Kit.Sprite("stepsTower"), Kit.Sprite("stepsPowerUp") };
			ts.TowerHelp = Kit.Sprite("Toys Help");
			ts.PowerUpHelp = Kit.Sprite("Power-ups Help");

			ts.costs = new Text[4];
			ts.names = new Text[4];
			ts.Exclamations = new Image[4];
			ts.SelectStatus = new Text[4];
			for (int i = 0; i < 4; i++)
			{
				Transform frame = Kit.Obj("Frame " + (i + 1), c).transform;
				ts.DisplayedImages.Add(Kit.Button(frame, "item" + (i + 1), null, ts.GetDescription));
				Button status = Kit.Button(frame, "status" + (i + 1), "", ts.madeDecision);
				ts.SelectStatus[i] = status.GetComponentInChildren<Text>();
				ts.SelectStatusFrame.Add(status.image);
				ts.names[i] = Kit.Text(frame, "name" + (i + 1));
				ts.costs[i] = Kit.Text(frame, "cost" + (i + 1));
				ts.BigPowerupCounters.Add(Kit.Text(frame, "uses" + (i + 1)));
				ts.Exclamations[i] = Kit.Image(frame, "New", Kit.Sprite("Exclamation"));
				ts.IGCIcons.Add(Kit.Image(frame, "Gold Price", Kit.Sprite("Gold Coin")));
				ts.FrameRedCircles.Add(Kit.Image(frame, "Red Circle", Kit.Sprite("Red Circle")));
				ts.CurrencyFrames.Add(Kit.Image(frame, "Cost Frame", Kit.Sprite("Cost Frame")));
				ts.CoinsIcons.Add(Kit.Image(frame, "Cap", Kit.Sprite("Cap")));
			}
			for (int i = 0; i < 5; i++)
				ts.SelectedIcons.Add(Kit.Image(c, "Chosen Toy " + (i + 1), ts.UnchosenIcon));
			for (int i = 0; i < 2; i++)
			{
				ts.PUSelectedIcons.Add(Kit.Image(c, "Chosen Power-up " + (i + 1), ts.UnchosenPowerupIcon));
				ts.SmallPowerupCounters.Add(Kit.Text(c, "Chosen Power-up Uses " + (i + 1), "x0"));
			}

			Image step = Kit.Image(c, "Steps", ts.togglePowerUp[0]);
			Button steps = step.gameObject.Add<Button>();
			steps.image = step;
			steps.onClick.AddListener(() => ts.switchToggleSteps(step));
			Kit.Button(c, "Right", ">", _ => ts.Right());
			Kit.Button(c, "Left", "<", _ => ts.Left());

			Button play = Kit.Button(c, "Play", "Play", _ => ts.doneSelecting());
			ts.play = play.image;
			ts.playtext = play.GetComponentInChildren<Text>();
			Kit.Button(c, "Help", "?", _ => ts.ShowHelp());
			Kit.Button(c, "Back", "Back", _ => ts.BackToLevelSelect());
			Kit.Button(c, "Menu", "Menu", _ => ts.LoadMenus());

			ts.DescBarText = Kit.Text(c, "Description");
			ts.nightmareApproaching = Kit.Text(c, "Nightmares");
			ts.igcMoneytxt = Kit.Text(c, "Gold");
			ts.inGameCurrencyCount = Kit.Text(c, "Gold Count");
			ts.flashlightCounter = Kit.Text(c, "Flashlight Uses");
			ts.freezeCounter = Kit.Text(c, "Freeze Uses");
			ts.HelpScreen = Kit.Image(c, "Help Screen");
		}

		/// <summary>Each toy's prefab, icon, sprite and description, in TowerData's fields named after it
		/// (also every night's TowerData, which TowerManager reads the chosen toys from).</summary>
		public static void BuildToys(TowerData data)
		{
			foreach (string key in new[] { "Soldier", "Penguin", "Teddy", "Blocks", "Firetruck", "Robot", "Helicopter", "Unicorn", "Light House" })
			{
				string field = key.Replace(" ", "");
				Set(data, field + "Prefab", Toys.Prefab(key));
				Set(data, field + "Icon", Kit.Texture(key + " Icon"));
				Set(data, field + "Sprite", Kit.Sprite(key + " Icon"));
				Set(data, (key == "Blocks" ? "Block" : field) + "Desc", key + ": a toy that keeps the monsters from the bed.");
			}
		}

		static void Set(TowerData data, string field, object value) { typeof(TowerData).GetField(field).SetValue(data, value); }
	}
}
