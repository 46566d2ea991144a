/*
 * Forwards a click on a quest row to the quest tab. Only one of QuestName and LocationQuest is
 * filled, depending on which list built the row.
 */
using Assets.Scripts.Locations;
using UnityEngine;

namespace Assets.Scripts.Guild
{
    public class QuestListItem : MonoBehaviour
    {
        public string QuestName;
        public TabQuestsManager TabQuestManager;
        public LocationQuest LocationQuest;

        public void Click()
        {
            TabQuestManager.UpdateQuestInfo(QuestName, LocationQuest);
        }
    }
}
