/*
 * Draws one hero slot in a party panel. UpdateHeroInfo sets the shown hero and fills the level,
 * name, sprite and HP tint, with a blank slot for a DeadBody. The static helpers pick the sprite
 * by hero type and tint it by HP, and other hero views reuse them. Selected toggles a highlight
 * image used while swapping heroes.
 */
using Assets.Scripts.Heroes;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class HeroAvatar : MonoBehaviour
    {
        /// <summary>
        /// Hero also lets Hero.GetHeroAvatars find every avatar showing a given hero.
        /// </summary>
        public Hero Hero;

        private bool _selected;

        public bool Selected
        {
            get { return this._selected; }
            set
            {
                this._selected = value;
                var image = this.transform.FindChild("ImageSelection").GetComponent<Image>();
                image.enabled = this._selected;
            }
        }

        public static void SetAvatarImage(Hero hero, Image imageHero)
        {
            // Warrior is the default; each later type check overrides earlier ones, so the last
            // matching check wins.
            string imagePath = "Sprites/Warrior";
            if (hero is DeadBody)
                imagePath = "Sprites/DeadBody";
            if (hero is Rogue)
                imagePath = "Sprites/Rogue";
            if (hero is Wizard)
                imagePath = "Sprites/Wizard";
            if (hero is Priest)
                imagePath = "Sprites/Priest";
            // Resources.Load reads from a Resources folder and gives null if no sprite is at the
            // path.
            imageHero.sprite = Resources.Load<Sprite>(imagePath);
        }

        public static void SetRedColorByHp(Hero hero, Image imageHero)
        {
            // The float cast avoids integer division: Hp 5 of MaxHp 10 gives 0.5, not 0.
            float hp = (float) hero.Hp / hero.MaxHp;
            // Red keeps its value while green and blue follow the HP ratio, so the image turns
            // redder as HP falls; at 0.5 the colour is (r, 0.5, 0.5).
            imageHero.color = new Color(imageHero.color.r, hp, hp);
        }

        public void UpdateHeroInfo(Hero hero)
        {
            this.Hero = hero;
            var imageHero = this.transform.FindChild("ImageHero").GetComponent<Image>();

            var imageDead = this.transform.FindChild("ImageDead");

            // A placeholder shows no level or name, and its dead marker is hidden because the
            // sprite already shows the body.
            if (this.Hero is DeadBody)
            {
                this.gameObject.SetChildText("TextLevel", string.Empty);
                this.gameObject.SetChildText("TextName", string.Empty);
                SetAvatarImage(hero, imageHero);
                imageDead.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetChildText("TextLevel", hero.Level.ToString());
                this.gameObject.SetChildText("TextName", hero.Name);
                SetAvatarImage(hero, imageHero);
                SetRedColorByHp(hero, imageHero);
                // The dead marker follows Hp: it shows once Hp is 0 or less.
                imageDead.gameObject.SetActive(hero.Dead);
            }
        }
    }
}
