/*
 * Backwash that adds one fixed signed amount to the Hp of every hero in the party.
 */
using Assets.Scripts.Tools;


namespace Assets.Scripts.Quests.Backwashes
{
    public class HpBW : Backwash
    {
        private readonly int _hpValue;

        public HpBW(int value)
        {
            _hpValue = value;
        }

        public override string GetDescription()
        {
            string symb = _hpValue > 0 ? "+" : string.Empty;
            return $"Hp: {symb}{_hpValue}";
        }

        public override void Run(Adventure adventure, Party party)
        {
            // The amount applies per hero, so HpBW(-30) takes 30 Hp from each hero rather than 30
            // spread across the party.
            party.Heroes.ForEach(h => h.Hp += _hpValue);
        }

        public override void Run() { throw new System.NotImplementedException(); }
    }
}
