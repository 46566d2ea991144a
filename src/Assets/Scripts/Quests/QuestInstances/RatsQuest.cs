/*
 * Builds the rat-cellar quest in the constructor. The opening step offers burning the house
 * (Step1) or fighting in the cellar (Step2). Burning leads to a second choice: robbing the owner
 * (Step3) or leaving (Step4).
 */
using UnityEngine;
using Assets.Scripts.Fight;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Quests;


namespace Assets.Scripts.Quests.QuestInstances
{
    public class RatsQuest:Quest
    {
        public RatsQuest()
        {
            Header = "Крысы в подвале";
            Description = "Освободить подвал от крыс";
            FirstStep.Decision = "Крысы в подвале";
            FirstStep.Description = "Радушный владелец дома просит вас избавиться от крыс в его подвале.";
            FirstStep.IsFirst = true;

            QuestStep Step1   = FirstStep.AddQuestStep();
            Step1.Decision = "Сжечь дом целиком";
            Step1.Description = "Пламя взвивается на несколько метров вверх озаряя округу.\nПотрясённый хозяин рыдает на коленях перед пламенем. Вы чувствуете запах палёной шерсти. Так пахнет победа.";
            // Step1 has no DestroyAdventureBW because Step3 and Step4 follow it. They are attached
            // further down, after Step2 is built.
            Step1.FameBW(1).XpBW(1).ReputationBW(-1);

            FightQuestStep  Step2 = FirstStep.AddFightQuestStep(27, false);
            Step2.Decision = "Спуститься в подвал и, рискуя жизнью, уничтожить крыс";

            Step2.VictoryQS.Description = "Радостный хозяин долго жмёт вам руку и оставляет мешочек золота в качестве оплаты.";
            // Both fight outcomes end the quest, but only victory carries values in its chain.
            Step2.VictoryQS.DestroyAdventureBW().FameBW(1).ReputationBW(1).XpBW(12).GoldBW(10);

            Step2.DefeatQS.Description = "Партии еле удаётся выбраться из крысиного ада.";
            Step2.DefeatQS.DestroyAdventureBW();

            QuestStep Step3 = Step1.AddQuestStep();
            Step3.Decision = "Забрать у бездомного мешочек с золотом в качестве оплаты";
            Step3.Description = "Человек не обращает внимания на то, как вы срезаете кошель с пояса.";
            // Robbing the owner gives the same GoldBW 10 as winning the fight. It costs
            // ReputationBW -1 instead of giving +1, and it gives no XpBW or FameBW of its own.
            Step3.DestroyAdventureBW().ReputationBW(-1).GoldBW(10);

            QuestStep Step4 = Step1.AddQuestStep();
            Step4.Decision = "Уйти";
            Step4.Description = "Вы уходите, оставляя человека наедине с новой жизнью.";
            Step4.DestroyAdventureBW();
        }
    }
}
