/*
 * A quest tree node: a label, a text, the child steps the player chooses among, and the Backwashes
 * inherited from BackwashCreator.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests.Backwashes;

namespace Assets.Scripts.Quests
{
    public class QuestStep : BackwashCreator
    {
        public QuestStep()
        {
            QuestSteps = new List<QuestStep>();
        }

        public string Decision { get; set; }
        public string Description { get; set; }

        public bool IsFirst { get; set; }

        /// <summary>
        /// A step with no children is a leaf; QuestManager.TakeDecision closes the quest on the
        /// call after one is reached.
        /// </summary>
        public bool IsLast
        {
            get { return !QuestSteps.Any(); }
        }

        public List<QuestStep> QuestSteps { get; protected set; }


        public FightQuestStep AddFightQuestStep(int dc, bool oneResult = false)
        {
            var fightStep = new FightQuestStep(dc, oneResult);
            QuestSteps.Add(fightStep);
            return fightStep;
        }

        public QuestStep AddQuestStep()
        {
            var newQuestStep = new QuestStep();
            QuestSteps.Add(newQuestStep);
            return newQuestStep;
        }

        public virtual void Run(Party party)
        {
            
        }

        /// <summary>
        /// Copies Description, the child list and Backwashes by reference, but not Decision, so
        /// this step keeps its own label and shares its lists with qs.
        /// </summary>
        public void CopyFrom(QuestStep qs)
        {
            Description = qs.Description;
            QuestSteps = qs.QuestSteps;
            Backwashes = qs.Backwashes;
        }
    }

}
