/*
 * Builds a quest in which the party can spare or attack a merchant, and after a win chooses
 * whether to share the loot. The fight step is created under qSNextStep and then also appended to
 * FirstStep, so it is offered at two points in the tree.
 */
namespace Assets.Scripts.Quests.QuestInstances
{
    /// <summary>
    /// Наводка от главаря наёмников
    /// </summary>
    public class ThiefAimingQuest : Quest
    {
        public ThiefAimingQuest()
        {
            Header = "Наводка от главаря наёмников";

            Description =
                "От главаря наёмников, которых вы не сдали стражникам пришла наводка на купца, путешествующего почти без охраны. Главарь предлагает вернуть ему половину золота купца за наводку.";

            FirstStep.Decision = "Найден";
            FirstStep.Description = "Вам удалось подкараулить купца в пустом переулке.";

            QuestStep qSNextStep = FirstStep.AddQuestStep();
            qSNextStep.Decision = "Вежливо посоветовать купцу увеличить охрану и пожелать хорошего дня.";
            qSNextStep.Description = "Купец и охрана смотрит с недоумением. Затем, видя, что вы не собираетесь атаковать, благодарят.";

            QuestStep qSEnd = qSNextStep.AddQuestStep();
            qSEnd.Decision = "Уйти";
            qSEnd.Description = "Возможно, милость к ближнему зачтётся вам впоследствии.";
            qSEnd.DestroyAdventureBW();
            qSEnd.XpBW(8);

            // qSNextStep's children are qSEnd at index 0 and this fight at index 1. VictoryQS has
            // no DestroyAdventureBW call of its own, but each of its two children has one.
            FightQuestStep fightMerchant = qSNextStep.AddFightQuestStep(33);
            fightMerchant.Decision = "Напасть на купца";
            fightMerchant.VictoryQS.Description = "Бой оказыватеся скоротечным и кровопролитынм. Вы обираете остывающее тело купца.";
            fightMerchant.VictoryQS.XpBW(12);
            fightMerchant.VictoryQS.GoldBW(40);
            fightMerchant.VictoryQS.ReputationBW(-2);

            // Built with new QuestStep() and added by hand rather than through AddQuestStep. The
            // result is the same: merch becomes child 0 and noMerch child 1.
            var merch = new QuestStep();
            merch.Decision = "Отпрвить половину золота главарю наёмников";
            merch.Description = "В этом мире грязи, лжи и убийств за бесценок, иногда необходимо держать слово.";
            merch.DestroyAdventureBW();
            // Paying the leader takes back 20 of the 40 gold from the victory, which leaves the
            // party 20 ahead on this path.
            merch.GoldBW(-20);
            merch.ReputationBW(1);
            merch.FameBW(1);

            var noMerch = new QuestStep();
            noMerch.Decision = "Оставить всю добычу себе";
            noMerch.Description = "Убить хорошего человека, а потом обмануть плохого, и карма останется в равновесии.";
            noMerch.DestroyAdventureBW();
            noMerch.ReputationBW(-1);
            noMerch.FameBW(1);

            fightMerchant.VictoryQS.QuestSteps.Add(merch);
            fightMerchant.VictoryQS.QuestSteps.Add(noMerch);

            fightMerchant.DefeatQS.Description = "Оказалось, что купец предпочёл количество охранников качеству. Партии еле удаётся унести ноги от профессиональных бойцов.";
            fightMerchant.DefeatQS.DestroyAdventureBW();
            fightMerchant.DefeatQS.XpBW(4);
            fightMerchant.DefeatQS.ReputationBW(-2);
            fightMerchant.DefeatQS.FameBW(1);
            // Appends the same fight object to FirstStep as index 1, next to qSNextStep at index
            // 0.
            FirstStep.QuestSteps.Add(fightMerchant);
        }
    }

}
