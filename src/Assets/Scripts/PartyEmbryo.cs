/*
 * A plain holder of a name and a hero list; Party.CreateFromEmbryo copies both into a live party.
 */
using System.Collections.Generic;
using Assets.Scripts.Heroes;

namespace Assets.Scripts
{
	public class PartyEmbryo
	{
		public List<Hero> Heroes { get; private set; }

		public string Name { get; private set; }

		public PartyEmbryo(string name)
		{
			Name = name;
			Heroes = new List<Hero>();
		}
	}
}
