/*
 * Pairs a QuestStep with an integer weight for RandomQuestStep; both values are set only by the
 * constructor.
 */
namespace Assets.Scripts.Quests
{
    public class QuestStepProbability
    {
        public QuestStepProbability(QuestStep questStep, int probability)
        {
            QuestStep = questStep;
            Probability = probability;
        }

        public int Probability { get; private set; }
        public QuestStep QuestStep { get; private set; }
    }

}
