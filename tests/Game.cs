// Starts the program's session for a test: a fresh data folder, no console echo, and the scenes
// loaded through the host as the program loads them. Tests run one at a time, since the engine is
// one per process.
using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static string DataPath { get; private set; }

	/// <summary>Starts the game in a scene on a fresh data folder (or the given one, for a restart).</summary>
	public static void Start(string scene = "0", string dataPath = null)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Session.Echo = null;
		Session.Start(scene);
	}

	/// <summary>Starts BedroomNight1 and taps away the Penguin's unlock card, which holds the night.</summary>
	public static void StartNight1()
	{
		Start("BedroomNight1");
		Run("tap 1500 300");
	}

	public static string Run(string commands)
	{
		string output = "";
		foreach (string line in commands.Split('\n')) output += Session.Run(line);
		return output;
	}
}
