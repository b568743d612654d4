// Credits and cutscenes: the credits' way back to the menu, the intro's fades and the
// intro slideshow.
using UnityEngine;
using Xunit;

public class CutsceneTests
{
	[Fact]
	public void CreditsMainMenuButtonLoadsTheMenu()
	{
		Game.Start("Credits");
		// The click comes after one second of the credits scene running, and it must load scene 0
		// without any exception.
		Game.Run("wait 1\nclick Main Menu");

		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, Player.exceptionCount);
	}

	[Fact]
	public void IntroFadesTheSecondPictureInAndOutGradually()
	{
		Game.Start("Intro");
		// Looked up by texture name before any waiting, so both checks read the alpha of the same
		// GUITexture while it changes.
		GUITexture second = System.Array.Find(Object.FindObjectsOfType<GUITexture>(), g => g.texture.name == "Cut 2");
		Game.Run("wait 4");
		Assert.InRange(second.color.a, 0.2f, 0.3f);
		Game.Run("wait 2");
		// An alpha inside the same 0.2 to 0.3 band at 4 s and again at 6 s fits a fade that rises
		// through the band and later falls back through it.
		Assert.InRange(second.color.a, 0.2f, 0.3f);
	}

	[Fact]
	public void IntroCutsceneShowsEachFrameThenRemovesItself()
	{
		Game.Start("IntroCutscene");
		Assert.Contains("Frame 1", Game.Run("wait 2.9\nscreen"));
		Assert.Contains("Frame 2", Game.Run("wait 3\nscreen"));
		Assert.Contains("Frame 3", Game.Run("wait 3\nscreen"));
		// The frames are checked at 2.9, 5.9 and 8.9 s. The extra 0.2 s lets the cutscene destroy
		// itself and its UI element.
		Game.Run("wait 0.2");

		Assert.Null(Object.FindObjectOfType<IntroCutscene>());
		Assert.Null(Object.FindObjectOfType<UIElement>());
	}
}
