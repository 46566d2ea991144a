/*
 * Backwash that ends an adventure: running it asks the adventure's own location to destroy that
 * adventure, and the party passed in is not used.
 */
namespace Assets.Scripts.Quests.Backwashes {
    public class DestroyAdventureBW : Backwash {
        public override string GetDescription() {
            return "Конец приключения";
        }

        public override void Run(Adventure adventure, Party party) {
            adventure.Location.DestroyAdventure(adventure);
        }

        public override void Run() { throw new System.NotImplementedException(); }
    }
}
