/*
 * A backwash that collects artifacts and, when run with a party, hands each one to
 * Party.TakeArtifact. Its description lists one artifact description per line.
 */
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Heroes;

namespace Assets.Scripts.Quests.Backwashes
{
	public class ArtifactBW : Backwash
	{
		private readonly List<Artifact> _artifacts;

		public ArtifactBW()
		{
			_artifacts = new List<Artifact>();
		}

		public void Add(Artifact artifact)
		{
			_artifacts.Add(artifact);
		}

		#region Implementation of Backwash

		public override string GetDescription()
		{
			// An empty list returns early, which also keeps the Substring below from being given a
			// length of -1.
			if(!_artifacts.Any())
				return string.Empty;

			var text = string.Empty;
			foreach (var artifact in _artifacts)
			{
				text += artifact.GetDescription() + "\n";
			}
			return text.Substring(0, text.Length - 1); // remove last enter
		}

		public override void Run(Adventure adventure, Party party)
		{
			// Artifacts are handed over in the order they were added, and each one can displace an
			// item that an earlier artifact put on a hero.
			foreach (var artifact in _artifacts)
			{
				party.TakeArtifact(artifact); 
			}
		}

		public override void Run()
		{
			throw new System.NotImplementedException();
		}

		#endregion
	}
}
