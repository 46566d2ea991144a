/*
 * A UI panel for one party. Create binds a Party and a main flag, which controls both whether the
 * select button is shown and whether SelectParty has any effect. SetSelected changes only the
 * panel's alpha, and UpdateHeroes pushes each hero into the HeroAvatar children in order.
 */
using System.Linq;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
	public class PanelPartyManager : MonoBehaviour
	{
		public bool Main { get; private set; }

		public Party Party { get; set; }

		public void Create(Party party, bool main = true)
		{
                Party = party;
			Main = main;

			var btnSelect = transform.FindChild("ButtonSelect").gameObject;
			btnSelect.SetActive(main);

			UpdateHeroes();
		}

		public void SelectParty()
		{
			if (Main)
			{
				// Only a main panel can make its party the selected one; clicks on other panels
				// are ignored.
				GameManager.Instance.SelectedParty = Party;
			}
		}

		public void SetSelected(bool selected)
		{
			var image = GetComponent<Image>();
			if (!selected)
			{
				// Unselected and selected use the same blue and differ only in alpha, 200 versus
				// 255.
				image.color = Utils.ColorFromInt(
						52,
						85,
						143,
						200);
			}
			else
			{
				image.color = Utils.ColorFromInt(
						52,
						85,
						143,
						255);
			}
		}

            
		public void ShowPartyInfo()
		{
			// FindObjectsOfTypeAll also returns inactive objects, so the info panel can be found
			// while hidden; First throws if there is none.
			var infoManager =
					Resources.FindObjectsOfTypeAll<PartyInfoManager>().First();
                    
			infoManager.Show(Party);
		}

		public void UpdateHeroes()
		{
                int i = 0;
			var avatars = GetComponentsInChildren<HeroAvatar>();
                // Heroes and avatars are matched by order; the panel needs at least as many
                // HeroAvatar children as the party has heroes, and any extra avatars are left
                // unchanged.
                foreach (var hero in Party.Heroes)
			{
                    avatars[i].UpdateHeroInfo(hero);
                    i++;
                }
		}
	}
}
