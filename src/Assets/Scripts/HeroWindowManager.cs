/*
 * Shows the full hero detail window. Show pauses game time and opens the panel; Hide resumes time
 * and closes it. UpdateByHero fills in the sprite, HP tint, stats, gold and equipment text and
 * should be called before Show.
 */
using Assets.Scripts.Heroes;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class HeroWindowManager : MonoBehaviour
    {
        private static HeroWindowManager _instance;

        public static HeroWindowManager Instance
        {
            get
            {
                // Looked up in the scene on first read and cached after that.
                if (_instance == null)
                    _instance = FindObjectOfType<HeroWindowManager>();
                return _instance;
            }
        }

        public void Hide()
        {
            TimeManager.Instance.Continue();
            this.transform.FindChild("HeroWindowPanel").gameObject.SetActive(false);
        }

        public void Show()
        {
            TimeManager.Instance.Stop();
            this.transform.FindChild("HeroWindowPanel").gameObject.SetActive(true);
        }

        public void UpdateByHero(Hero hero)
        {
            var imageHero = this.transform.FindDeepChild("ImageHero").GetComponent<Image>();
            HeroAvatar.SetAvatarImage(hero, imageHero);
            HeroAvatar.SetRedColorByHp(hero, imageHero);
            this.gameObject.SetChildText("NameText", hero.Name);
            this.gameObject.SetChildText("LevelText", hero.Level.ToString());
            this.gameObject.SetChildText("XpText", hero.GetProgressXp());
            this.gameObject.SetChildText("HpText", hero.GetHpState());
            // Str includes the inventory strength bonus.
            this.gameObject.SetChildText("StrText", hero.Str.ToString());
            this.gameObject.SetChildText("DexText", hero.Dex.ToString());
            this.gameObject.SetChildText("IntText", hero.Int.ToString());
            this.gameObject.SetChildText("GoldText", hero.Gold.ToString());
            this.gameObject.SetChildText("EquipText", hero.Inventory.GetDescription());
        }
    }
}
