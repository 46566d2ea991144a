/*
 * A quest step that, when run, chooses one of its weighted steps and copies that step's content
 * into itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Quests
{
    public class RandomQuestStep : QuestStep
    {
        private readonly List<QuestStepProbability> _questStepProbabilities;

        public RandomQuestStep()
        {
            _questStepProbabilities = new List<QuestStepProbability>();
        }

        public void AddQuestStepWithProbability(QuestStep qs, int probability)
        {
            _questStepProbabilities.Add(new QuestStepProbability(qs, probability));
        }

        /// <summary>
        /// With weights 3 and 1, s is 4 and r falls in 0 to 3: r of 0 to 2 picks the first step,
        /// and 3 picks the second. With no entries, s and r are 0, nothing matches, and the method
        /// throws.
        /// </summary>
        public override void Run(Party party)
        {
            int s = _questStepProbabilities.Select(qsp => qsp.Probability).Sum();
            int r = UnityEngine.Random.Range(0, s);
            int t = 0;
            foreach (var q in _questStepProbabilities)
            {
                t += q.Probability;
                if (r < t)
                {
                    CopyFrom(q.QuestStep);
                    return;
                }
            }
            throw new Exception("Ошибка при вычислении RandomQuestStep");
        }
    }
}
