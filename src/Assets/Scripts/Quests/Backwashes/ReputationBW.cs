/*
 * Backwash that adds one fixed signed amount to the party's Reputatuion value and labels itself
 * with that amount.
 */
namespace Assets.Scripts.Quests.Backwashes {
    internal class ReputationBW : Backwash {
        private readonly int _reputationValue;

        public ReputationBW(int value) {
            _reputationValue = value;
        }

        public override string GetDescription() {
            // Positive values get a plus, so ReputationBW(-2) shows -2 and 0 shows 0.
            string symb = _reputationValue > 0 ? "+" : string.Empty;
            return $"Репутация: {symb}{_reputationValue}";
        }

        public override void Run(Adventure adventure, Party party) {
            party.Reputatuion += _reputationValue;
        }

        public override void Run() { throw new System.NotImplementedException(); }
    }
}
