/*
 * Quest step whose outcome is decided by a fight. Running it makes the party's heroes fight at the
 * stored difficulty, then passes either the victory step or the defeat step to CopyFrom on this
 * step.
 */
using Assets.Scripts.Fight;


namespace Assets.Scripts.Quests {
    public class FightQuestStep : QuestStep {
        private readonly FightDescription _fightDescription;
        private readonly int _dc;
        private readonly bool _oneResult;

        public FightQuestStep(int difficultLevel, bool oneResult = false) {
            VictoryQS = new QuestStep();
            // With oneResult true, both properties point to one step object, so a win and a loss
            // lead to the same content.
            DefeatQS = oneResult ? VictoryQS : new QuestStep();
            _dc = difficultLevel;
        }

        public QuestStep DefeatQS { get; private set; }

        public QuestStep VictoryQS { get; private set; }

        public override void Run(Party party) {
            var fightSys = new FightSystem(party.Heroes, _dc);
            bool res = fightSys.Fight();
            // The outcome is picked only at run time, so the quest builders can fill VictoryQS and
            // DefeatQS after construction.
            this.CopyFrom(res ? VictoryQS : DefeatQS);
        }
    }
}
