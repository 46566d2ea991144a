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

		public void ArtifactBW(Artifact artifact)
		{
			// All artifacts share one ArtifactBW, so its description lists them together.
			var bw = Backwashes.FirstOrDefault(b => b is ArtifactBW);
			if (bw == null)
			{
                    bw = new ArtifactBW();
                    Backwashes.Add(bw);
			}
                ((ArtifactBW)bw).Add(artifact);
		}

		public void DestroyAdventureBW()
		{
			Backwashes.Add(new DestroyAdventureBW());
		}

		public void FameBW(int value)
		{
			Backwashes.Add(new FameBW(value));
		}

		public void GoldBW(int value)
		{
			Backwashes.Add(new GoldBW(value));
		}

		public void HpBW(int value)
		{
			Backwashes.Add(new HpBW(value));
		}

		public void RestHpPercentBW(int value)
		{
			Backwashes.Add(new RestHpPercentBW(value));
		}

		public void ReputationBW(int value)
		{
			Backwashes.Add(new ReputationBW(value));
		}

		public void XpBW(int value)
		{
			Backwashes.Add(new XpBW(value));
		}

		public void NotificationBW(string name, string description, float timeToAppear)
		{
			// Each call adds a separate effect, so calling twice runs it twice.
			Backwashes.Add(new NotificationBW(name, description, timeToAppear));
		}

		public void NotificationBW(Notification notification)
		{
			Backwashes.Add(new NotificationBW(notification));
		}

		public void NewQuestBW(string location, string name)
		{
			Backwashes.Add(new NewQuestBW(location, name));
		}

		public void ContractBW(LocationQuest locationQuest)
		{
			Backwashes.Add(new ContractBW(locationQuest));
		}
	}
}
