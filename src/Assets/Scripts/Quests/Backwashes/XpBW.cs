/*
 * Backwash that passes a fixed experience amount to the party's TakeExperience and labels itself
 * with that amount after a literal plus sign.
 */
namespace Assets.Scripts.Quests.Backwashes {
    internal class XpBW : Backwash {
        private readonly int _xpValue;

        public XpBW(int value) {
            _xpValue = value;
        }

        public override string GetDescription() {
            return $"Xp: +{_xpValue}";
        }

        public override void Run(Adventure adventure, Party party) {
            party.TakeExperience(_xpValue);
        }

        public override void Run() { throw new System.NotImplementedException(); }
    }
}
