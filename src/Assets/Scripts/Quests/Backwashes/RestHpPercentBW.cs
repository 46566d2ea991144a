/*
 * Backwash that scales every hero's current Hp by a signed percentage.
 */
namespace Assets.Scripts.Quests.Backwashes {
    public class RestHpPercentBW : Backwash {
        private readonly int _hpPercentValue;

        public RestHpPercentBW(int percentValue) {
            _hpPercentValue = percentValue;
        }

        public override string GetDescription() {
            string symb = _hpPercentValue > 0 ? "+" : string.Empty;
            return $"Hp: {symb}{_hpPercentValue}%";
        }

        public override void Run(Adventure adventure, Party party) {
            // The scaling applies to current Hp, not to a maximum, and the result is truncated:
            // with 30, Hp 47 becomes (int)(47 * 1.3) = 61, and Hp 0 stays 0.
            party.Heroes.ForEach(h => h.Hp = (int) (h.Hp*(1 + (_hpPercentValue/100F))));
        }

        public override void Run() { throw new System.NotImplementedException(); }
    }
}
