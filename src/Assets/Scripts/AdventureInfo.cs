/*
 * Modal panel that shows an adventure's quest header and description and pauses game time while
 * open. Show must run first because it stores the adventure that Go later sends the party to; both
 * Go and Hide close the panel and resume time.
 */
namespace Assets.Scripts
{
    using Quests;
    using UnityEngine;

    public class AdventureInfo : MonoBehaviour
    {
        private Adventure _adventure;

        public void Go()
        {
            _adventure.Go();
            gameObject.SetActive(false);
            TimeManager.Instance.Continue();
        }

        public void Hide()
        {
            TimeManager.Instance.Continue();
            gameObject.SetActive(false);
        }

        public void Show(Adventure adventure)
        {
            _adventure = adventure;
            // Looks the quest up by the adventure's QuestClassName to get its Header and
            // Description text.
            var quest = QuestManager.Instance.GetQuest(_adventure.QuestClassName);
            Utils.SetChildText(gameObject, "TextHeader", quest.Header);
            Utils.SetChildText(gameObject, "TextBody", quest.Description);
            TimeManager.Instance.Stop();
            gameObject.SetActive(true);
        }
    }
}
