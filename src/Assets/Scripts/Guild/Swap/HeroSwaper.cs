/*
 * Swaps two heroes through a two-click selection. The first click marks a hero, a second click on
 * the same hero cancels, and a click on a different hero swaps the two between their parties at
 * the same slot indices. The affected panels are then refreshed, and a party left dead is removed.
 */
using System.Linq;
using Assets.Scripts.Tools;

namespace Assets.Scripts.Guild.Swap
{
    public class HeroSwaper
    {
        /// <summary>
        /// Holds the first-clicked avatar between clicks; null means nothing is selected.
        /// </summary>
        private HeroAvatar _selected;
        public void ManageSelection(HeroAvatar clickedHeroAvatar)
        {
            if (this._selected == null)
            {
                this._selected = clickedHeroAvatar;
                clickedHeroAvatar.Selected = true;
            }
            else if (this._selected == clickedHeroAvatar)
            {
                this._selected.Selected = false;
                this._selected = null;
            }
            else
            {
                var parties = GameManager.GetParties();

                // First throws if no party holds the hero.
                Party selectedParty = parties.First(p => p.Heroes.Contains(this._selected.Hero));
                Party clickedParty = parties.First(p => p.Heroes.Contains(clickedHeroAvatar.Hero));

                int selectedIndex = selectedParty.Heroes.IndexOf(this._selected.Hero);
                int clickedIndex = clickedParty.Heroes.IndexOf(clickedHeroAvatar.Hero);

                // Works within one party too: with the selected hero at 0 and the clicked hero at
                // 2, slot 0 gets the clicked hero, then slot 2 gets the selected one.
                selectedParty.Heroes.RemoveAt(selectedIndex);
                selectedParty.Heroes.Insert(selectedIndex, clickedHeroAvatar.Hero);

                clickedParty.Heroes.RemoveAt(clickedIndex);
                clickedParty.Heroes.Insert(clickedIndex, this._selected.Hero);

                var managers = Singleton<GameManager>.Instance.GetPanelPartyManagers(selectedParty)
                    .Concat(Singleton<GameManager>.Instance.GetPanelPartyManagers(clickedParty)).ToList();
                managers.ForEach(m => m.UpdateHeroes());

                // Swapping a DeadBody or a dead hero into a party can leave it dead, and it is
                // then removed.
                if (selectedParty.Dead)
                {
                    Singleton<GameManager>.Instance.RemoveParty(selectedParty);
                }
            
                if (clickedParty.Dead)
                {
                    Singleton<GameManager>.Instance.RemoveParty(clickedParty);
                }

                this._selected.Selected = false;
                this._selected = null;
            }
        }
    }
}
