/*
 * Records fallen heroes on the guild's cemetery tab.
 */
namespace Assets.Scripts.Guild
{
    using Heroes;
    using UnityEngine;
    using UnityEngine.UI;

    public class CemeteryTab : MonoBehaviour
    {
        public void AddToCemetery(Hero hero)
        {
            // Looks the text component up at any depth below this tab and appends one line per
            // death with the current day, name and level, so entries accumulate.
            var textDeadList = Utils.FindDeepChild(transform, "TextDeadList").GetComponent<Text>();
            textDeadList.text += "День " + TimeManager.Instance.Days + ": " + hero.Name + ". Уровень " + hero.Level + ".\n";
        }
    }
}
