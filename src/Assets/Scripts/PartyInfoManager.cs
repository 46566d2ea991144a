/*
 * Fills the party info panel with the party's name, fame and reputation, its carried artifacts one
 * per line, and one HeroInfoManager panel per hero, then shows the panel. Hide only deactivates
 * it.
 */
using Assets.Scripts.Heroes;
using Assets.Scripts.Quests;
using Assets.Scripts.Quests.Backwashes;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
	public class PartyInfoManager : MonoBehaviour
	{
		public void Show(Party party)
		{
			Utils.SetChildText(gameObject, "TextPartyName", party.Name);
			Utils.SetChildText(gameObject, "TextFameValue", party.Fame.ToString());
			Utils.SetChildText(gameObject, "TextReputationValue", party.Reputatuion.ToString());
			var text = string.Empty;
			foreach (var artifact in party.Artifacts)
			{
			    text += artifact.Name + "\n";
			}
			Utils.SetChildText(gameObject, "TextInventory", text);

			for (var a = 0; a < party.Heroes.Count; a++)
			{
				// Child panels must be named PanelHeroInfo0, PanelHeroInfo1 and so on for each
				// hero index; if one is missing, FindChild returns null and the next line throws.
				var panelHeroInfo = transform.FindChild("PanelHeroInfo" + a);
				var heroInfo = panelHeroInfo.GetComponent<HeroInfoManager>();
				heroInfo.UpdateInfo(party.Heroes[a]);
			}

			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
