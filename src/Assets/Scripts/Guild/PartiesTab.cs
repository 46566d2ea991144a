/*
 * Lists the recovering guild parties and makes their heroes swappable. Each rebuild creates one
 * panel per party and gives each hero avatar lacking one a SwapableHeroAvatar. All of them point
 * at one shared HeroSwaper, so a hero picked in one party can be swapped with a hero in another.
 */
using Assets.Scripts.Guild.Swap;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Guild
{
    public class PartiesTab : MonoBehaviour
    {
        /// <summary>
        /// This single swaper is shared by every avatar this tab creates, so a pending selection
        /// spans all listed parties.
        /// </summary>
        private readonly HeroSwaper _heroSwaper;

        public PartiesTab()
        {
            this._heroSwaper = new HeroSwaper();
        }

        public void HireParty()
        {
            Singleton<GameManager>.Instance.AddParty();
            this.UpdatePartiesList();
        }

        public void UpdatePartiesList()
        {
            var parties = Guild.Instance.RecoveringParties;
            var controller = this.GetComponentInChildren<ListController>();
            // The list is rebuilt from scratch on each call, not updated in place.
            controller.Clear();

            foreach (Party p in parties)
            {
                var item = controller.AddItem();
                var manager = item.GetComponent<PanelPartyManager>();
                manager.Create(p, false);

                var heroAvatars = manager.GetComponentsInChildren<HeroAvatar>();
                foreach (var heroAvatar in heroAvatars)
                {
                    SwapableHeroAvatar swapableHeroAvatar = heroAvatar.GetComponent<SwapableHeroAvatar>();
                    // Avoids adding a second swap component to an avatar that already has one.
                    if (swapableHeroAvatar == null)
                    {
                        SwapableHeroAvatar s = heroAvatar.gameObject.AddComponent<SwapableHeroAvatar>();
                        s.Swaper = this._heroSwaper;
                    }
                }
            }
        }
    }
}
