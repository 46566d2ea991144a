/*
 * The base for effects that have a text description and two Run forms: one given an adventure and
 * a party, and one with no context.
 */
namespace Assets.Scripts.Quests.Backwashes
{
	public abstract class Backwash
	{
		public abstract string GetDescription();
		public abstract void Run(Adventure adventure, Party party);
		public abstract void Run();
	}
}
