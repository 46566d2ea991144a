using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
	/// <summary>Starts a scene the way the host does and drives it with the host's commands.</summary>
	public static class TestKit
	{
		public static Game Start(string scene, int seed = 1)
		{
			var game = Game.Start(scene, seed);
			game.Output = new StringWriter();
			return game;
		}

		public static string Run(this Game game, params string[] commands)
		{
			var output = (StringWriter)game.Output;
			output.GetStringBuilder().Clear();
			foreach (var c in commands) game.Execute(c);
			return output.ToString();
		}
	}
}
