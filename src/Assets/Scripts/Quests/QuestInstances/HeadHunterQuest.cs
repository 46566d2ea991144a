/*
 * Builds a bounty quest priced at 3. The first step leads to one fight at difficulty 35, and both
 * its victory and its defeat end the adventure.
 */
namespace Assets.Scripts.Quests.QuestInstances {
    public class HeadHunterQuest : Quest {
        public HeadHunterQuest() {
            Header = "Охотник за головами";
            Description = "Найти и уничтожить отъявленного мерзавца";
            Price = 3;

            FirstStep.Decision = "Напасть на человека";
            FirstStep.Description = "Вам удалось найти разыскиваемого";
            FightQuestStep killEnemyQs = FirstStep.AddFightQuestStep(35, false);
            killEnemyQs.Decision = "Напасть на человека";

            killEnemyQs.VictoryQS.Description = "Этот человек больше никому не причинит вреда";
            // Only victory gives rewards: gold +10, XP +16 and fame +1.
            killEnemyQs.VictoryQS.DestroyAdventureBW();
            killEnemyQs.VictoryQS.GoldBW(10);
            killEnemyQs.VictoryQS.XpBW(16);
            killEnemyQs.VictoryQS.FameBW(1);
            killEnemyQs.DefeatQS.Description = "Этот боец оказался вам не по зубам";
            killEnemyQs.DefeatQS.DestroyAdventureBW();
        }
    }
}
