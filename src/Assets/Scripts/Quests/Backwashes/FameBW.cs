/*
 * Backwash that adds one fixed signed amount to the party's fame and labels itself with that
 * amount.
 */
namespace Assets.Scripts.Quests.Backwashes {
    internal class FameBW : Backwash {
        private readonly int _fameValue;

        public FameBW(int value) {
            this._fameValue = value;
        }

        public override string GetDescription() {
            // Only positive values get an explicit plus, so 0 shows as 0 and -2 keeps its own
            // minus sign.
            string symb = this._fameValue > 0 ? "+" : string.Empty;
            return $"Известность: {symb}{this._fameValue}";
        }

        public override void Run(Adventure adventure, Party party) {
            party.Fame += this._fameValue;
        }

        public override void Run() { throw new System.NotImplementedException(); }
    }
}
