// The main menus: the play button's target, the uGUI options kept across a restart and heard in the
// music, and the IMGUI options' Cancel.
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// With no LastPlayedLevel the button starts the tutorial. A value of 4 continues to
	/// BedroomNight1. A value of 5 goes to towerSelector and is the only row that leaves
	/// IntLevelWanted at 8.
	/// </summary>
	[Theory]
	[InlineData(0, "Start", "Loaded scene 6: BedroomTutorial")]
	[InlineData(4, "Continue", "Loaded scene 7: BedroomNight1")]
	[InlineData(5, "Continue", "Loaded scene 4: towerSelector")]
	public void PlayButtonFollowsLastPlayedLevel(int lastPlayed, string label, string loaded)
	{
		Game.Start();
		// The menu is reloaded so it reads the preference just set.
		if (lastPlayed > 0) Game.Run("pref LastPlayedLevel " + lastPlayed + "\nload 0");

		Assert.Contains("Play: " + label, Game.Run("screen"));
		Assert.Contains(loaded, Game.Run("click Play"));
		Assert.Equal(lastPlayed == 5 ? 8 : 0, PlayerPrefs.GetInt("IntLevelWanted"));
	}

	[Fact]
	public void ConfirmedVolumesSurviveARestart()
	{
		Game.Start();
		Game.Run("click Options\nslider Music Slider 0.3\nslider Effects Slider 0.6\nclick Confirm");

		// The restart reuses the same data folder, so only values that Confirm stored can come
		// back.
		Game.Start("0", Game.DataPath);
		Game.Run("wait 0.1");

		Assert.Equal(0.3f, OptionsManager.instance.musicVolume);
		Assert.Equal(0.6f, OptionsManager.instance.effectsVolume);
		// The effects slider is checked too, so the UI shows the stored value as well as the
		// manager.
		Assert.Equal(0.6f, OptionsCanvasManager.instance.effectsSlider.value);
	}

	[Fact]
	public void TheMusicFollowsTheConfirmedVolumeInTheMenuAndANight()
	{
		Game.Start();
		Game.Run("click Options\nslider Music Slider 0.3\nclick Confirm\nwait 0.1");
		Assert.Equal(0.3f, GameObject.Find("Music").GetComponent<AudioSource>().volume);

		// The confirmed volume must also hold on the Music source after a night scene loads.
		Game.Run("load BedroomNight1");
		Assert.Equal(0.3f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void IMGUIOptionsCancelPutsBackTheStoredSettings()
	{
		Game.Start("IMGUIMenu");
		// The tap is at 0.3 of the music slider's width.
		Game.Run("gui Options\nwait 0.02\ntap 966.84 840\ngui Tutorial: On");
		Assert.Equal(0.3, OptionsManagerOld.instance.musicVolume, 3);
		// The toggle moves tutorialEnabled from 1 to -1.
		Assert.Equal(-1, OptionsManagerOld.instance.tutorialEnabled);

		Game.Run("gui Cancel\nwait 0.1");

		// Cancel brings back the stored 1 for both settings, applies it to the Music source and
		// returns to the screen with the Start button.
		Assert.Equal(1f, OptionsManagerOld.instance.musicVolume);
		Assert.Equal(1, OptionsManagerOld.instance.tutorialEnabled);
		Assert.Equal(1f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
		Assert.Contains("[button] Start", Game.Run("screen"));
	}
}
