/*
 * Minimal quest with a single step whose only effect is ending the adventure, so choosing that
 * step finishes the quest at once.
 */
namespace Assets.Scripts.Quests.QuestInstances {
    public class AdventureNotifyTest : Quest {
        public AdventureNotifyTest() {
            Header = "Квест после уведомления";
            Description = "Квест после уведомления же";

            FirstStep.Decision = "Тест";
            FirstStep.Description = "Тест";
            FirstStep.DestroyAdventureBW();
        }
    }
}
