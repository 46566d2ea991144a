/*
 * Opens and closes the guild window. Show pauses game time and rebuilds the quest, party and
 * storage tabs. Hide clears any highlighted adventure and resumes time.
 */
using UnityEngine;

namespace Assets.Scripts.Guild
{
    public class GuildWindow : MonoBehaviour
    {
        public void Hide()
        {
            // The quest tab is looked up before the window is deactivated, since FindObjectOfType
            // skips inactive objects.
            var tabQuestsManager = FindObjectOfType<TabQuestsManager>();
            tabQuestsManager.DeselectAdventure();
            TimeManager.Instance.Continue();
            this.gameObject.SetActive(false);
        }

        public void Show()
        {
            TimeManager.Instance.Stop();
            // The window is activated before the tab lookups below, because FindObjectOfType only
            // finds active objects.
            this.gameObject.SetActive(true);

            var tabQuestsManager = FindObjectOfType<TabQuestsManager>();
            tabQuestsManager.UpdateQuestList();

            var partiesTab = FindObjectOfType<PartiesTab>();
            partiesTab.UpdatePartiesList();

            var tabStorageManager = FindObjectOfType<TabStorageManager>();
            tabStorageManager.UpdateArtifactsList();
        }
    }
}
