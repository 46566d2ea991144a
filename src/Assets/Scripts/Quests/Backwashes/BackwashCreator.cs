/*
 * A fluent builder: each method appends one backwash to Backwashes and returns this, so calls can
 * be chained. Notification derives from it, so notifications are built the same way. Artifact
 * calls are the exception: they merge into a single ArtifactBW rather than adding a new entry each
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Locations;
using Assets.Scripts.Notifications;

namespace Assets.Scripts.Quests.Backwashes
{
	public class BackwashCreator
	{
		public List<Backwash> Backwashes { get; protected set; }

		public BackwashCreator()
		{
			Backwashes = new List<Backwash>();
		}

		public BackwashCreator ArtifactBW(Artifact artifact)
		{
			// Reuses the first ArtifactBW in the list, so it keeps the position where the first
			// artifact was added; e.g. ArtifactBW(a).GoldBW(5).ArtifactBW(b) yields [ArtifactBW{a,
			// b}, GoldBW].
			var bw = Backwashes.FirstOrDefault(b => b is ArtifactBW);
			if (bw == null)
			{
                    bw = new ArtifactBW();
                    Backwashes.Add(bw);
			}
                ((ArtifactBW)bw).Add(artifact);
			return this;
		}

		public BackwashCreator DestroyAdventureBW()
		{
			Backwashes.Add(new DestroyAdventureBW());
			return this;
		}

		public BackwashCreator FameBW(int value)
		{
			Backwashes.Add(new FameBW(value));
			return this;
		}

		public BackwashCreator GoldBW(int value)
		{
			Backwashes.Add(new GoldBW(value));
			return this;
		}

		public BackwashCreator HpBW(int value)
		{
			Backwashes.Add(new HpBW(value));
			return this;
		}

		public BackwashCreator RestHpPercentBW(int value)
		{
			Backwashes.Add(new RestHpPercentBW(value));
			return this;
		}

		public BackwashCreator ReputationBW(int value)
		{
			Backwashes.Add(new ReputationBW(value));
			return this;
		}

		public BackwashCreator XpBW(int value)
		{
			Backwashes.Add(new XpBW(value));
			return this;
		}

		public BackwashCreator NotificationBW(string name, string description, float timeToAppear)
		{
			Backwashes.Add(new NotificationBW(name, description, timeToAppear));
			return this;
		}

		/// <summary>
		/// Wraps an already built Notification, whereas the overload above passes the raw name,
		/// description and delay.
		/// </summary>
		public BackwashCreator NotificationBW(Notification notification)
		{
			Backwashes.Add(new NotificationBW(notification));
			return this;
		}

		public BackwashCreator NewQuestBW(string location, string name)
		{
			Backwashes.Add(new NewQuestBW(location, name));
			return this;
		}

		public BackwashCreator ContractBW(LocationQuest locationQuest)
		{
			Backwashes.Add(new ContractBW(locationQuest));
			return this;
		}
	}
}
