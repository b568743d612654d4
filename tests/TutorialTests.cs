// The tutorial night (scene 6): Casey's messages and saved steps as two soldiers are placed and the
// night is played; the tutorial switched off; and the Penguin's unlock card holding BedroomNight1.
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Script template that picks the first tower option, presses at 960 40, drags to {0} and
	/// releases; string.Format fills {0} with an "x y" screen point.
	/// </summary>
	const string Place = "click TowerOption1\ndown 960 40\nmove {0}\nup {0}\nwait 0.1\n";

	static string Step() { return PlayerPrefs.GetString("TutorialLastStep"); }

	[Fact]
	public void CaseyTeachesStepByStepAndTheWonNightCompletesTheTutorial()
	{
		Game.Start("BedroomTutorial");
		Tutorial tutorial = Object.FindObjectOfType<Tutorial>();
		Assert.Equal("Began Tutorial", Step());
		// The first soldier is placed by hand so the drag message can be checked while the press
		// is still held, before the release on the next line.
		Assert.Contains("Drag it onto", Game.Run("click TowerOption1\ndown 960 40\nmove 813 442\nscreen"));
		Assert.Contains("Pick another", Game.Run("up 813 442\nwait 0.1\nscreen"));
		Assert.Equal("First Soldier Placed", Step());
		Game.Run(string.Format(Place, "1009 442"));
		Assert.Equal("Second Soldier Placed", Step());
		// With both soldiers placed, no wave counter appears within 3 seconds.
		Assert.DoesNotContain("Next wave", Game.Run("wait 3\nscreen"));

		Game.Run("tap 1500 300");
		string[] hints = { "Good job!", "fast-forward", "Upgrade" };
		string[] steps = { "Destroyed Enough Monsters to Buy", "Told about Fast Forward", "Told about sell and upgrade" };
		for (int h = 0; h < hints.Length; h++)
		{
			// Polls at most 60 half-second waits for Casey to start speaking; if she never does,
			// the loop ends quietly and the following Contains fails.
			for (int i = 0; i < 60 && !tutorial.speaking; i++) Game.Run("wait 0.5");
			Assert.Contains(hints[h], Game.Run("wait 1\nscreen"));
			// Each hint pauses the game at time scale 0, and the tap below resumes it at 1.
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(steps[h], Step());
			Game.Run("tap 1500 300\nwait 0.1");
			Assert.Equal(1f, Time.timeScale);
		}
		Assert.Contains("[box] Night complete!", Game.Run("wait 25\nscreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialComplete"));
		Assert.Equal("Completed", Step());
		Assert.Equal(0, Player.exceptionCount);
	}

	[Fact]
	public void SwitchedOffTheTutorialSaysNothingAndALostNightSavesFailed()
	{
		Game.Start("BedroomTutorial");
		// The pref is set before reloading the scene so the reloaded tutorial reads the
		// switched-off value.
		string shown = Game.Run("pref TutorialEnabled -1\nload BedroomTutorial\nwait 1\nscreen");

		Assert.DoesNotContain("[text mesh] Text", shown);
		Assert.Contains("Next wave: 4", shown);
		Assert.Contains("[box] Game Over!", Game.Run("wait 50\nscreen"));
		Assert.Equal("failed", Step());
		Assert.Equal(0, Player.exceptionCount);
	}

	[Fact]
	public void TheUnlockCardHidesTheCanvasAndHoldsTheNightUntilATap()
	{
		Game.Start("BedroomNight1");
		// The click is sent while the card is up to check that the tower button ignores it.
		string card = Game.Run("wait 5\nclick TowerOption1\nscreen");

		Assert.Contains("[gui text] Text: You've unlocked a new toy! /  / Penguin", card);
		Assert.Contains("button TowerOption1 does not take clicks", card);
		Assert.DoesNotContain("Next wave", card);
		string night = Game.Run("tap 1500 300\nwait 0.1\nscreen");
		Assert.DoesNotContain("unlocked", night);
		Assert.Contains("Next wave: 4", night);
		Assert.Contains("[ui button] Pause", night);
		Assert.Equal(0, Player.exceptionCount);
	}
}
