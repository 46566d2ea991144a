// The guild game's scene "guild", built in code.
namespace Host
{
	public static class GuildScene
	{
		public static void Register() { }
	}
}
