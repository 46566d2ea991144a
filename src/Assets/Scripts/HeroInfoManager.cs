/*
 * Fills a compact hero panel with the hero's sprite, HP tint, name, level, XP progress and HP,
 * reusing the HeroAvatar helpers.
 */
using Assets.Scripts.Heroes;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class HeroInfoManager : MonoBehaviour
    {
        public void UpdateInfo(Hero hero)
        {
            var imageHero = this.transform.FindChild("Image").GetComponent<Image>();
            HeroAvatar.SetAvatarImage(hero, imageHero);
            HeroAvatar.SetRedColorByHp(hero, imageHero);
            this.gameObject.SetChildText("TextName", hero.Name);
            this.gameObject.SetChildText("TextLevel", hero.Level.ToString());
            // Filled with the CurrentXP/NextLevelXP text, e.g. "15/20".
            this.gameObject.SetChildText("TextXP", hero.GetProgressXp());
            this.gameObject.SetChildText("TextHP", hero.GetHpState());
        }
    }
}
