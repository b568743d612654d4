// The objects that live across scenes (each keeps itself with DontDestroyOnLoad and destroys a
// later copy in Awake): options with their canvas, power-ups, achievements, monsters, analytics,
// billing, level records, the loading screen and the runtime parents. Scene 0 holds them; a
// session that starts in another scene builds them first.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Persistent
	{
		public static void Build(string sceneName = null)
		{
			// The canvas first: its Update copies the sliders before OptionsManager's Update reads
			// the copies in the same frame (the project's script order).
			BuildOptionsCanvas();

			GameObject options = Kit.Obj("OptionsManager");
			Kit.Audio(options, "Click", 0.2f);
			options.Add<OptionsManager>();

			PowerUpInventory inventory = Kit.Obj("PowerUpInventory").Add<PowerUpInventory>();
			inventory.flashLight.CooldownTime = 10f;
			inventory.flashLight.Image = Kit.Sprite("Flashlight");
			inventory.freeze.CooldownTime = 10f;
			inventory.freeze.Image = Kit.Sprite("Freeze");
			inventory.rewind.CooldownTime = 10f;
			inventory.rewind.Image = Kit.Sprite("Rewind");
			inventory.rewind.rewindCount = 1;

			Kit.Obj("AchievementsManager").Add<AchievementsManager>();
			Kit.Obj("LevelAchievementTracker").Add<LevelAchievementTracker>();
			Kit.Obj("MonsterManager").Add<MonsterManager>().monsterUnlocks = Monsters.All();

			GameObject splyt = Kit.Obj("SplytManager");
			splyt.Add<SplytManager>();
			splyt.Add<FacebookManager>();
			Kit.Obj("SplunkManager").Add<SplunkManager>();
			Kit.Obj("InAPPP").Add<InAPPP>();
			Kit.Obj("LevelDataManager").Add<LevelDataManager>();
			Kit.Obj("LoadingScreen").Add<LoadingScreen>().loadingScreen = Kit.Texture("LoadingScreen");

			GameObject runtime = Kit.Obj("RuntimeObjectManager");
			RuntimeObjectManager rom = runtime.Add<RuntimeObjectManager>();
			rom.monsterParent = Kit.Obj("Monsters", runtime.transform).transform;
			rom.towerParent = Kit.Obj("Towers", runtime.transform).transform;
		}

		static void BuildOptionsCanvas()
		{
			GameObject go = Kit.Obj("OptionsCanvasManager");
			OptionsCanvasManager ocm = go.Add<OptionsCanvasManager>();
			ocm.skin = Kit.Skin("Options");
			ocm.optionsCanvas = Kit.Canvas("Options Canvas", go.transform);
			Transform c = ocm.optionsCanvas.transform;
			ocm.musicSlider = Kit.Slider(c, "Music Slider");
			ocm.effectsSlider = Kit.Slider(c, "Effects Slider");
			ocm.masterSlider = Kit.Slider(c, "Master Slider");
			ocm.tutorialButton = Kit.Button(c, "Tutorial", "", b => ocm.TutorialPressed(b));
			ocm.tutorialText = ocm.tutorialButton.GetComponentInChildren<Text>();
			ocm.showGridButton = Kit.Button(c, "Show Grid", "", b => ocm.ShowGridPressed(b));
			ocm.showGridText = ocm.showGridButton.GetComponentInChildren<Text>();
			ocm.confirmButton = Kit.Button(c, "Confirm", "Confirm", b => ocm.ConfirmPressed(b));
			ocm.cancelButton = Kit.Button(c, "Cancel", "Cancel", b => ocm.CancelPressed(b));
		}
	}
}
