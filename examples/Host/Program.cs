// The editor's and player's part for the two games: builds the scenes in code, runs the frame
// loop and turns typed commands (on stdin) into input.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var scene = "title";
			int? seed = null;
			for (var i = 0; i < args.Length; i++)
			{
				if (args[i] == "--seed") seed = int.Parse(args[++i]);
				else scene = args[i];
			}
			var game = Game.Start(scene, seed);
			string line;
			while (!game.Finished && (line = Console.ReadLine()) != null)
				game.Execute(line);
			return 0;
		}
	}

	/// <summary>One run of the games: the scenes registered, the first loaded, commands executed.</summary>
	public class Game
	{
		public bool Finished { get; private set; }
		public TextWriter Output = Console.Out;

		public static Game Start(string scene, int? seed = null)
		{
			EngineLoop.ResourceRoot = FindSource();
			EngineLoop.QuitRequested = false;
			EngineLoop.Errors.Clear();
			Time.timeScale = 1;
			if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
			CaveScenes.Register();
			GuildScene.Register();
			EngineLoop.LoadNow(scene);
			// Seeded again after Awake (the guild's ContractGenerator seeds from the clock); the mouse starts mid-screen.
			if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
			Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f));
			return new Game();
		}

		static string FindSource()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "src", "Program.csproj"))) return Path.Combine(dir.FullName, "src");
			return "src";
		}

		public void Frames(float seconds)
		{
			var frames = (int)Math.Round(seconds / EngineLoop.FrameStep);
			for (var i = 0; i < frames && !EngineLoop.QuitRequested; i++) EngineLoop.Frame();
			Finished |= EngineLoop.QuitRequested;
		}

		public void Frame() { Frames(EngineLoop.FrameStep); }

		public void Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			var space = line.IndexOf(' ');
			var command = space < 0 ? line : line.Substring(0, space);
			var argument = space < 0 ? "" : line.Substring(space + 1).Trim();
			try
			{
				Commands.Run(this, command, argument);
			}
			catch (Exception e)
			{
				Output.WriteLine("! " + e.Message);
			}
			Finished |= EngineLoop.QuitRequested;
		}

		public void Quit() { Finished = true; }
	}
}
