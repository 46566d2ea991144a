// The cave game's scenes "title", "main" and "sleep", built in code.
namespace Host
{
	public static class CaveScenes
	{
		public static void Register() { }
	}
}
