/*
 * A backwash that, through either Run form, registers its LocationQuest as a contract with
 * QuestManager; its description names the quest's header.
 */
using Assets.Scripts.Locations;

namespace Assets.Scripts.Quests.Backwashes
{
	class ContractBW : Backwash
	{
		private readonly LocationQuest _locationQuest;

		public override string GetDescription()
		{
			// Reads the quest that LocationQuest resolved when it was constructed.
			return "Доступен новый контракт: " + _locationQuest.Quest.Header;
		}

		public override void Run(Adventure adventure, Party party)
		{
                Run();
		}

		public override void Run()
		{
			QuestManager.Instance.AddContract(_locationQuest);
		}

		public ContractBW(LocationQuest locationQuest)
		{
			_locationQuest = locationQuest;
		}
	}
}
