/*
 * Keeps one artifact slot per equipment position and derives a hero's text and stat bonuses from
 * whatever is worn. Wear writes into the slot named by the artifact's own Position. GetArtifacts
 * filters out the empty slots, and both GetDescription and GetBonus build on that non-empty set.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Artifacts;

namespace Assets.Scripts.Heroes
{
	public class HeroInventory
	{
		private readonly Dictionary<ArtifactEnum, Artifact>  _artifacts;

		public HeroInventory()
		{
			// Seeding all eleven positions with null means Get returns null for an empty slot
			// instead of throwing for a missing key.
			_artifacts = new Dictionary<ArtifactEnum, Artifact>
			{
				{ArtifactEnum.Head, null},
				{ArtifactEnum.Armor, null},
				{ArtifactEnum.RightHand, null},
				{ArtifactEnum.LeftHand, null},
				{ArtifactEnum.Cloak, null},
				{ArtifactEnum.Belt, null},
				{ArtifactEnum.Boots, null},
				{ArtifactEnum.Ring1, null},
				{ArtifactEnum.Ring2, null},
				{ArtifactEnum.Ring3, null},
				{ArtifactEnum.Ring4, null}
			};
		}

		public Artifact Get(ArtifactEnum artifactEnum)
		{
			return _artifacts[artifactEnum];
		}

		public List<Artifact> GetArtifacts()
		{
			return _artifacts.Where(a => a.Value != null).Select(a => a.Value).ToList();
		}

		public string GetDescription()
		{
			var text = string.Empty;
			foreach (var artifact in _artifacts)
			{
				if(artifact.Value != null)
					text += artifact.Value.GetDescription() + "\n";
			}
			if(text.Length > 0)
				text = text.Substring(0, text.Length - 1); // remove last 'enter'
			return text;
		}

		public int GetStrBonus()
		{
			return GetBonus<ChangeStrProperty>();
		}

		public void Wear(Artifact artifact)
		{
			// Replaces the slot's previous artifact without returning it, so the old one is no
			// longer held by this inventory.
			_artifacts[artifact.Position] = artifact;
		}

		/// <summary>
		/// Adds up Value over every property of type T (or a subtype) on every worn artifact; e.g.
		/// two rings with strength properties of 2 and 1 give 3.
		/// </summary>
		private int GetBonus<T>() where T : ArtifactPropertyWithValue
		{
			var values = 0;
			var artifacts = GetArtifacts();
			foreach (var artifact in artifacts)
			{
				var properties = artifact.Properties.OfType<T>();
				values += properties.Sum(p => p.Value);
			}
			return values;
		}
	}
}
