/*
 * Handles a click on a hero slot. In a panel whose Main flag is false, a click on the hero image
 * becomes a swap selection. Otherwise the hero window opens for a living hero, and a click on a
 * dead hero does nothing.
 */
using System.Linq;
using Assets.Scripts.Guild.Swap;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts
{
    public class HeroInfoOnClick : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            var heroAvatar = this.GetComponentInParent<HeroAvatar>();
            // The swap only runs when the pointer is over the object named ImageHero, not
            // elsewhere on the slot.
            bool isHovered = eventData.hovered.Any(g => g.name == "ImageHero");

            var panelPartyManager = heroAvatar.GetComponentInParent<PanelPartyManager>();

            if (!panelPartyManager.Main && isHovered)
            {
                // Expects a SwapableHeroAvatar above this object, as PartiesTab adds to guild
                // panels.
                var swapable = this.GetComponentInParent<SwapableHeroAvatar>();
                swapable.Select();
                return;
            }

            if (heroAvatar.Hero.Dead)
                return;

            HeroWindowManager.Instance.UpdateByHero(heroAvatar.Hero);
            HeroWindowManager.Instance.Show();
        }
    }
}
