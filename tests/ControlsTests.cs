// Pause, fast-forward and the in-night menu through the host's night scene: the control panel's
// uGUI buttons and the UIElement buttons tapped in front of the UI Camera.
using UnityEngine;
using Xunit;

public class ControlsTests
{
	[Theory]
	[InlineData("click Pause", "click FastForward", 2f)]
	[InlineData("tap 96 994", "tap 250 994", 5f)]
	public void PauseStopsTheNightAndGivesBackTheEarlierScale(string pause, string fast, float fastScale)
	{
		Game.StartNight1();
		Game.Run("wait 5\n" + fast + "\n" + pause);
		// The monster's place is taken while paused, so any movement during the next second would
		// show.
		Vector3 monster = Object.FindObjectOfType<MonsterBase>().transform.position;
		// Pressing fast-forward while paused must leave the scale at zero.
		string state = Game.Run("wait 1\n" + fast + "\nstate");

		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(monster, Object.FindObjectOfType<MonsterBase>().transform.position);
		Assert.Contains("grid lines shown 1/1", state);
		Game.Run(pause);
		// Unpausing restores the speed chosen before the pause, 2 for the button and 5 for the
		// tapped control.
		Assert.Equal(fastScale, Time.timeScale);
		Assert.Equal(0, Player.exceptionCount);
	}

	[Theory]
	[InlineData("click FastForward", 2f)]
	[InlineData("tap 250 994", 5f)]
	public void FastForwardSpeedsTheNightAndSlowsCasey(string fast, float factor)
	{
		Game.StartNight1();
		Animator casey = GameObject.Find("Casey").GetComponent<Animator>();
		Game.Run("wait 1\n" + fast);

		Assert.Equal(factor, Time.timeScale);
		// Casey's animator runs at the inverse of the scale, so a 5x night gives it a speed of
		// 0.2.
		Assert.Equal(1f / factor, casey.speed);
		Game.Run(fast);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, casey.speed);
	}

	[Theory]
	[InlineData("click Settings", "click Main Menu")]
	[InlineData("tap 1824 994", "tap 960 367")]
	public void TheMenuPausesAndLeavesForTheMainMenuAtNormalSpeed(string open, string leave)
	{
		Game.StartNight1();
		Game.Run("wait 1\n" + open);

		Assert.Equal(0f, Time.timeScale);
		Game.Run(leave);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		// After leaving, the main menu must take clicks again and open level 3.
		Assert.DoesNotContain("does not take clicks", Game.Run("click Level Select"));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void TheSettingsResumeClosesTheOptions()
	{
		Game.StartNight1();
		Assert.Contains("[ui button] Confirm", Game.Run("wait 1\nclick Settings\nscreen"));
		// The room UI's resume goes back through the settings toggle.
		Object.FindObjectOfType<RoomUIViewController>().ResumeBtnPressed();

		Assert.DoesNotContain("[ui button] Confirm", Game.Run("wait 0.1\nscreen"));
		Assert.Equal(1f, Time.timeScale);
		// A second press of the settings button closes what the first opened.
		Assert.DoesNotContain("[ui button] Resume", Game.Run("click Settings\nclick Settings\nscreen"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheGearMenusResumeGivesBackTheEarlierScale()
	{
		Game.StartNight1();
		// Speeds up to 5x, opens the gear menu and taps its resume, which must give back the 5x
		// scale.
		Game.Run("wait 1\ntap 250 994\ntap 1824 994\ntap 960 756");

		Assert.Equal(5f, Time.timeScale);
		Assert.DoesNotContain("[label] Resume", Game.Run("screen"));
	}

	[Fact]
	public void ResumingInTheCountdownsLastTenthRingsTheHiddenClock()
	{
		Game.StartNight1();
		// Pausing and resuming at 3.9 seconds, then running past 4, must raise no exception.
		Game.Run("wait 3.9\nclick Pause\nclick Pause\nwait 0.2");

		Assert.Equal(0, Player.exceptionCount);
	}
}
