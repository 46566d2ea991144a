/*
 * Defines a one-step quest. FirstStep gets no children, so it is both the start and a leaf, and
 * every effect sits on it. PassQuest shows the step without running its backwashes. In
 * QuestManager.TakeDecision, a leaf's backwashes run only when IsFirst is true.
 */
using Assets.Scripts.Notifications;

namespace Assets.Scripts.Quests.QuestInstances
{
    /// <summary>
    /// Тестовый квест.
    /// </summary>
    public class TestQuest : Quest
    {
        public TestQuest()
        {
            Header = "Тестовый квест";

            Description = "Тестовый квест";

            FirstStep.Decision = "Тест";
            FirstStep.Description = "Тест";
            FirstStep.DestroyAdventureBW();

            // Six Belt artifacts with value 1 and seven Cloak artifacts with value 2 are added one
            // at a time, each from its own CreateChangeStr call.
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Belt, 1));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Belt, 1));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Belt, 1));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Belt, 1));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Belt, 1));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Belt, 1));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Cloak, 2));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Cloak, 2));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Cloak, 2));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Cloak, 2));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Cloak, 2));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Cloak, 2));
            FirstStep.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Cloak, 2));
            // The 3f is the Notification's third constructor argument. Unlike the tavern quest's
            // notifications, this one has no NewQuestBW call.
            Notification notification =
               new Notification("Уведомление",
                                "Описание уведомления.",
                                3f);
            FirstStep.NotificationBW(notification);
        }
    }
}
