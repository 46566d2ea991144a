/*
 * Builds a fixed table of four stages, indexed by stage number, each giving party size limits and
 * the named heroes that may join.
 */
using System.Collections.Generic;

public static class StageDictionary
{
	/// <summary>
	/// Filled once by the static constructor; World.Start reads Stages[Account.CurrentStage].
	/// </summary>
	public static StageScheme[] Stages;

	static StageDictionary ()
	{
		StageScheme[] stages = new StageScheme[4];
		stages[0] = new StageScheme {
			ApproachCount = 1,
		    MinPartySize = 1,
			MaxPartySize = 1,
			AvailableHeroes = new Dictionary<Heroes, float> {
				{Heroes.Talbot, 100},
			}
		};

		stages[1] = new StageScheme {
			ApproachCount = 5,
			MinPartySize = 2,
			MaxPartySize = 3,
			AvailableHeroes = new Dictionary<Heroes, float> {
				{ Heroes.Hood, 50 },
				{ Heroes.Morion, 50 },
			}
		};

		stages[2] = new StageScheme {
			ApproachCount = 5,
			MinPartySize = 2,
			MaxPartySize = 3,
			AvailableHeroes = new Dictionary<Heroes, float> {
				{ Heroes.Hood, 50 },
				{ Heroes.Morion, 50 },
				{ Heroes.Ancel, 50 },
			}
		};

		stages[3] = new StageScheme {
			ApproachCount = 5,
			MinPartySize = 3,
			MaxPartySize = 4,
			AvailableHeroes = new Dictionary<Heroes, float> {
				{ Heroes.Hood, 50 },
				{ Heroes.Morion, 50 },
				{ Heroes.Ancel, 50 },
				{ Heroes.Eng, 50 },
			}
		};

		Stages = stages;
	}
}

public class StageScheme
{
	public int ApproachCount;
	/// <summary>
	/// Maps a named hero to its join chance: World.Start rolls 1 to 99 and takes the hero when the
	/// roll is below this value, so 100 always joins.
	/// </summary>
	public Dictionary<Heroes, float> AvailableHeroes;
	public int MinPartySize;
	public int MaxPartySize;
}
