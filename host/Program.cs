// The start: dotnet run --project host -- [SCENE] [--script FILE]
// SCENE is a build index or a scene name (default 0). Commands come from the script file, or from
// standard input until it ends, one a line; see README.md.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	static class Program
	{
		static int Main(string[] args)
		{
			string scene = "0";
			string script = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--script" && i + 1 < args.Length) script = args[++i];
				else scene = args[i];
			}

			Session.Start(scene);
			using (TextReader input = script != null ? File.OpenText(script) : Console.In)
			{
				string line;
				while (!Player.quitRequested && (line = input.ReadLine()) != null)
					Session.Run(line);
			}
			Session.Stop();
			return 0;
		}
	}
}
