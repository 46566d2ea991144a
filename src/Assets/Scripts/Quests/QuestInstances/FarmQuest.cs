/*
 * Builds a farm quest whose help option is a RandomQuestStep. One of its outcomes pays out and
 * ends the adventure. The other is a bandit attack offering a fight or a retreat, and every
 * resulting branch ends the adventure.
 */
using Assets.Scripts.Artifacts;
using UnityEngine;

namespace Assets.Scripts.Quests.QuestInstances
{
    public class FarmQuest : Quest
    {
        public FarmQuest()
        {
            this.Header = "Урожай фермера";
            this.Description = "Помочь фермеру с урожаем";
            // FirstStep is replaced rather than reused, so IsFirst has to be set again below. The
            // flag set by the base constructor stays on the discarded step.
            this.FirstStep = new QuestStep();
            this.FirstStep.Decision = "Урожай фермера";
            this.FirstStep.Description = "Толстый фермер просит помочь ему с урожаем за небольшую плату.";
            this.FirstStep.IsFirst = true;
            // The random step is added to FirstStep.QuestSteps directly. Its outcome steps are
            // registered below through AddQuestStepWithProbability rather than AddQuestStep.
            RandomQuestStep helpQs = new RandomQuestStep();
            helpQs.Decision = "Помочь";
            FirstStep.QuestSteps.Add(helpQs);
            QuestStep helpFarmQs = new QuestStep();
            helpFarmQs.Description = "Вы помогаете фермеру уборкой и складированием урожая.";
            helpFarmQs.DestroyAdventureBW();
            helpFarmQs.GoldBW(5);
            helpFarmQs.XpBW(1);
            QuestStep farmAttackedQs = new QuestStep();
            farmAttackedQs.Description = "Пока вы помогали фермеру с урожаем, на ферму напали бандиты";
            // Both outcomes are registered with the same value, 50.
            helpQs.AddQuestStepWithProbability(helpFarmQs, 50);
            helpQs.AddQuestStepWithProbability(farmAttackedQs, 50);
            // This is a fight at difficulty 30. Victory pays gold +10, XP +12, fame +1 and
            // reputation +1, while defeat only ends the adventure.
            FightQuestStep defendFarm = farmAttackedQs.AddFightQuestStep(30, false);
            defendFarm.Decision = "Дать бой бандитам";
            defendFarm.VictoryQS.Description = "Потеряв нескольких человек, бандиты отступают в леса.\nВы обираете трупы и получаете денежную награду от фермера.";
            defendFarm.VictoryQS.DestroyAdventureBW();
            defendFarm.VictoryQS.FameBW(1);
            defendFarm.VictoryQS.ReputationBW(1);
            defendFarm.VictoryQS.GoldBW(10);
            defendFarm.VictoryQS.XpBW(12);
            defendFarm.DefeatQS.Description = "Банда оказалась вам не по зубам. Вы скрываетесь в лесах. Ферма подвергается разграблению.";
            defendFarm.DefeatQS.DestroyAdventureBW();
            QuestStep runAwayFarmQS = farmAttackedQs.AddQuestStep();
            runAwayFarmQS.Decision = "Убежать";
            runAwayFarmQS.Description = "Бандиты не получая отпора грабят ферму. Вы скрываетесь в лесах.";
            // Running away still ends the adventure, with just 1 XP.
            runAwayFarmQS.DestroyAdventureBW();
            runAwayFarmQS.XpBW(1);
        }
    }
}
