/*
 * Backwash that changes the game-wide gold total held by the GameManager singleton, not a value
 * stored on the party.
 */
using Assets.Scripts.Tools;


namespace Assets.Scripts.Quests.Backwashes {
    public class GoldBW : Backwash {
        private readonly int _goldValue;

        public GoldBW(int value) {
            this._goldValue = value;
        }

        public override string GetDescription() {
            string symb = this._goldValue > 0 ? "+" : string.Empty;
            return $"Золото: {symb}{this._goldValue}";
        }

        /// <summary>
        /// The adventure and party are ignored, so both overloads end in the same global gold
        /// change.
        /// </summary>
        public override void Run(Adventure adventure, Party party) {
            this.Run();
        }

        public override void Run() {
            Singleton<GameManager>.Instance.Gold += this._goldValue;
        }
    }
}
