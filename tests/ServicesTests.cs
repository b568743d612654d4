// Analytics, Facebook and platform services: what the game sends through the stand-ins.
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	static string[] Log(string ev)
	{
		// Reads analytics.log in the data folder and keeps the lines whose event field equals ev,
		// matched as text.
		return File.ReadAllLines(Path.Combine(Game.DataPath, "analytics.log")).Where(l => l.Contains("\"event\":\"" + ev + "\"")).ToArray();
	}

	[Fact]
	public void FirstStartRecordsTheInstallAndASecondStartDoesNot()
	{
		Game.Start();
		// A first start on a fresh folder sets FirstUse, counts one session, creates
		// FirstTryGarage3 and logs one Install and one GameOpened.
		Assert.Equal(1, PlayerPrefs.GetInt("FirstUse"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sessions"));
		Assert.True(PlayerPrefs.HasKey("FirstTryGarage3"));
		Assert.Single(Log("Install"));
		Assert.Single(Log("GameOpened"));

		// The session is stopped and started again on the same folder: Sessions rises to 2 while
		// Install stays at a single line.
		Session.Stop();
		Game.Start("0", Game.DataPath);
		Assert.Equal(2, PlayerPrefs.GetInt("Sessions"));
		Assert.Single(Log("Install"));
	}

	[Fact]
	public void ANightsResultReachesTheLogWithItsStars()
	{
		Game.StartNight1();
		Game.Run("wait 46");

		// The night logs exactly one play event naming BedroomNight1 and one result, a win with 2
		// stars, and FirstTryBedroomNight1 is set to 1.
		Assert.Contains("\"Level Playing\":\"BedroomNight1\"", Assert.Single(Log("Game:Play")));
		string result = Assert.Single(Log("Game:Results"));
		Assert.Contains("\"Result\":\"Win\"", result);
		Assert.Contains("\"Number of Stars: \":2", result);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTryBedroomNight1"));
	}
}
