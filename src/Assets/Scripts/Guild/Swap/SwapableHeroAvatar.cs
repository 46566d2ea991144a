/*
 * Passes a click on a hero to the shared swaper.
 */
using UnityEngine;

namespace Assets.Scripts.Guild.Swap
{
    public class SwapableHeroAvatar : MonoBehaviour
    {
        /// <summary>
        /// Set by PartiesTab when the component is added.
        /// </summary>
        public HeroSwaper Swaper;

        public void Select()
        {
            // Searches this object and then its parents.
            HeroAvatar heroAvatar = this.gameObject.GetComponentInParent<HeroAvatar>();
            this.Swaper.ManageSelection(heroAvatar);
        }
    }
}
