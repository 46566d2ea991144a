/*
 * Runs the guild's quest tab in two modes: quests on offer to buy, and quests already bought that
 * can be started. SetShowActive switches modes, rebuilds the list and shows the buttons for that
 * mode; Start opens in the buy mode. Clicking a row goes to UpdateQuestInfo, which fills the
 * detail text and either selects the adventure on the map or records the quest on offer. BuyQuest
 * then spends gold, adds an adventure and centres the camera on it. The selected adventure is
 * shared state: it is cleared on each mode switch, each row click and each close of the guild
 * window.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Locations;
using Assets.Scripts.Quests;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Guild
{
    public class TabQuestsManager : MonoBehaviour
    {
        /// <summary>
        /// The map adventure that is highlighted; only set in active mode or just after a purchase.
        /// </summary>
        private Adventure _selectedAdventure;
        /// <summary>
        /// The quest on offer chosen in buy mode; BuyQuest needs it to be set.
        /// </summary>
        private LocationQuest _selectedLocationQuest;
        /// <summary>
        /// True when the active-quest list is shown, false for quests on offer.
        /// </summary>
        private bool _showActiveQuests;

        public void BuyQuest()
        {
            // The buy button is only enabled once gold covers the price, so this relies on
            // UpdateQuestInfo having checked it.
            Singleton<GameManager>.Instance.Gold -= this._selectedLocationQuest.Quest.Price;

            this._selectedAdventure = Singleton<LocationManager>.Instance
                .AddAdventure(this._selectedLocationQuest.LocationName,
                    this._selectedLocationQuest.QuestClassName);

            QuestManager.Instance.BuyQuest(this._selectedLocationQuest);

            this.MoveToQuest();
            this.UpdateQuestList();
            // The quest just bought drops out of the offers, so the button is disabled until a new
            // choice.
            this.SetBuyButtonAvailable(false);
        }

        public void DeselectAdventure()
        {
            if (this._selectedAdventure == null)
                return;

            this._selectedAdventure.SetSelected(false);
            this._selectedAdventure = null;
        }

        public void MoveToQuest()
        {
            if (this._selectedAdventure == null)
                return;

            this._selectedAdventure.SetSelected(true);

            // The adventure object must carry an Animation component for AnimationManager to play.
            Animation animation = this._selectedAdventure
                .GetComponent<Animation>();

            Singleton<AnimationManager>.Instance.AddAnimation(animation, 1f);

            var cameraScroll = FindObjectOfType<CameraScroll>();
            cameraScroll.LeftCenterTo(this._selectedAdventure.gameObject.transform.position);
        }

        public void ShowActiveQuests()
        {
            this.SetShowActive(true);
        }

        public void ShowPotentialQuests()
        {
            this.SetShowActive(false);
        }

        public void StartQuest()
        {
            if (this._selectedAdventure == null)
                return;

            // Go runs before the window closes, because GuildWindow.Hide calls DeselectAdventure,
            // which clears _selectedAdventure.
            this._selectedAdventure.Go();
            this.HideGuildWindow();
        }

        public void UpdateQuestInfo(string questName, LocationQuest locationQuest)
        {
            // Clears the previous highlight before another adventure may be selected.
            this.DeselectAdventure();
            if (this._showActiveQuests)
            {
                Quest quest = QuestManager.Instance.GetQuest(questName);
                string description = quest.Description;

                Adventure adventure = QuestManager.GetAdventure(questName);
                this._selectedAdventure = adventure;
                this._selectedAdventure.SetSelected(true);

                // Cleared so BuyQuest cannot act on an offer chosen earlier in the other mode.
                this._selectedLocationQuest = null;

                this.gameObject.SetChildText("TextQuestName", quest.Header);
                this.gameObject.SetChildText("TextQuestDescription", description);
            }
            else
            {
                this._selectedLocationQuest = locationQuest;

                string description = locationQuest.Quest.Description;
                description += "\nЦена: " + locationQuest.Quest.Price;
                // For example, with 50 gold and a price of 60, the button stays disabled.
                this.SetBuyButtonAvailable(Singleton<GameManager>.Instance.Gold >= locationQuest.Quest.Price);

                this.gameObject.SetChildText("TextQuestName", locationQuest.Quest.Header);
                this.gameObject.SetChildText("TextQuestDescription", description);
            }
        }

        public void UpdateQuestList()
        {
            ListController controller = this.GetComponentInChildren<ListController>();

            // The detail text is blanked since no row is selected after a rebuild.
            this.gameObject.SetChildText("TextQuestName", string.Empty);
            this.gameObject.SetChildText("TextQuestDescription", string.Empty);
            controller.Clear();

            if (this._showActiveQuests)
            {
                // Active quests are listed by their QuestClassName, which later also serves as the
                // name for GetQuest and GetAdventure.
                List<string> questNames = QuestManager.GetAdventures(true)
                    .Select(a => a.QuestClassName)
                    .ToList();

                foreach (string questName in questNames)
                {
                    Quest quest = QuestManager.Instance.GetQuest(questName);

                    GameObject item = controller.AddItem();
                    QuestListItem listItem = item.GetComponent<QuestListItem>();
                    listItem.QuestName = questName;
                    listItem.TabQuestManager = this;

                    item.SetChildText("TextName", quest.Header);
                }
            }
            else
            {
                List<LocationQuest> payableQuests = QuestManager.Instance.GetPayableLocationQuests();
                foreach (LocationQuest quest in payableQuests)
                {
                    GameObject item = controller.AddItem();
                    QuestListItem listItem = item.GetComponent<QuestListItem>();
                    listItem.LocationQuest = quest;
                    listItem.TabQuestManager = this;

                    item.SetChildText("TextName", quest.Quest.Header);
                }
            }
        }

        private void HideGuildWindow()
        {
            var guildWindow = FindObjectOfType<GuildWindow>();
            guildWindow.Hide();
        }

        private void SetBuyButtonAvailable(bool available)
        {
            Transform buyTransform = this.transform.FindDeepChild("ButtonBuy");
            var buttonBuy = buyTransform.GetComponent<Button>();
            buttonBuy.interactable = available;
        }

        /// <summary>
        /// Switching mode drops any map highlight and any detail shown for the old list.
        /// </summary>
        private void SetShowActive(bool showActive)
        {
            this._showActiveQuests = showActive;
            this.DeselectAdventure();
            this.UpdateQuestList();

            Transform buttonWhere = this.transform.FindDeepChild("ButtonWhere");
            buttonWhere.gameObject.SetActive(this._showActiveQuests);

            Transform buttonStart = this.transform.FindDeepChild("ButtonStart");
            buttonStart.gameObject.SetActive(this._showActiveQuests);

            Transform buyTransform = this.transform.FindDeepChild("ButtonBuy");
            buyTransform.gameObject.SetActive(!this._showActiveQuests);
            var buttonBuy = buyTransform.GetComponent<Button>();
            // The buy button stays disabled until a quest is picked.
            buttonBuy.interactable = false;
        }

        private void Start()
        {
            this.SetShowActive(false);
        }
    }
}
