/*
 * A singleton that indexes every Location in the scene by Name during Awake and then seeds the
 * starting adventures by location name and quest class name. LocationQuest pairs a location name
 * with a quest that it fetches from QuestManager when constructed.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Heroes;
using Assets.Scripts.Notifications;
using Assets.Scripts.Quests;
using Assets.Scripts.Quests.Backwashes;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Locations
{
	public class LocationManager : Singleton<LocationManager>
	{
		private Dictionary<string, Location> _locationsDict;

		#region Private using

		private void Awake()
		{
			base.Awake();

			var locations = FindObjectsOfType<Location>();
			// ToDictionary throws if two locations share a Name, and AddAdventure throws for an
			// unknown key, so scene location names must be unique and must match the strings below
			// exactly.
			_locationsDict = locations.ToDictionary(l => l.Name);

			AddAdventure("Барбаим", "RatsQuest");
			AddAdventure("ФелримФермер", "FarmQuest");
			AddAdventure("Арнсбаим", "PunishThievsQuest");
			AddAdventure("Сангуин", "TheEndIsNearQuest");
			AddAdventure("Сарим", "HeadHunterQuest");
			AddAdventure("Трондхейм", "EnforceTheLawQuest");
			AddAdventure("Пропавший караван", "MissingCorovan");
		}

		public Adventure AddAdventure(string locationName, string questName)
		{
			return _locationsDict[locationName].AddAdventure(questName);
		}

		#endregion
	}

	public class LocationQuest
	{
		public string LocationName { get; set; }

		public string QuestClassName { get; set; }

		public Quest Quest { get; set; }

		public LocationQuest(string locationName, string questClassName)
		{
			LocationName = locationName;
			QuestClassName = questClassName;
			// The quest is resolved once, here, so QuestManager.Instance must already exist when a
			// LocationQuest is built.
			Quest = QuestManager.Instance.GetQuest(questClassName);
		}
	}
}
