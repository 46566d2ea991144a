/*
 * Builds a caravan quest with two choices from the first step, and both end the adventure. Helping
 * pays modest rewards with reputation +1. Attacking is a fight at difficulty 30 whose win pays
 * more but costs reputation and Hp. The win also grants ten artifacts from separate factory calls,
 * five for each hand.
 */
using Assets.Scripts.Artifacts;

namespace Assets.Scripts.Quests.QuestInstances {
    public class MissingCorovan : Quest {
        public MissingCorovan() {
            Header = "Пропавший караван";
            Description =
                "Обеспокоенный гонец из купеческой гильдии рассказывает об опаздывающем с прибытием на две недели караван с оружием, следовавшим по небезопасной местности с охраной. Необходимо найти караван, выяснить причину задержки и помочь добраться до места назначения.";
            FirstStep.Decision = "Пропавший караван";
            FirstStep.Description =
                "Вы находите караван на удалении от торгового тракта - повозки явно повреждены, люди выглядят потрепанными, товар с виду на месте. Охраны явно меньше, чем рассказывал заказчик, большая часть людей занята починкой повозок.";
            FirstStep.IsFirst = true;

            QuestStep helpQS = FirstStep.AddQuestStep();
            helpQS.Decision = "Помочь каравану";
            helpQS.Description =
                "Когда группа приближается к каравану, люди реагируют нервно, обнажив оружие. Узнав, что прибыло долгожданное подкрепление, начальник каравана, облегченно вздохнув, рассказывает о том, что им с трудом удалось отбиться от бандитов, но в процессе пришлось уйти с тракта, что вызвало повреждение повозок. С вашей помощью, караван спустя пару дней добирается до пункта назначения.";
            // The help branch ends the adventure with fame +1, gold +10, reputation +1 and XP +10.
            helpQS.DestroyAdventureBW();
            helpQS.FameBW(1);
            helpQS.GoldBW(10);
            helpQS.ReputationBW(1);
            helpQS.XpBW(10);

            // The fight has separate victory and defeat steps (oneResult false), and both are
            // filled in below.
            FightQuestStep killCorovanQs = FirstStep.AddFightQuestStep(30, false);
            killCorovanQs.Decision = "Вокруг пустоши, свидетелей нет, так что...";
            killCorovanQs.VictoryQS.Description =
                "Дождавшись сумерек, приключенцы нападают на караван из темноты. В конце концов, зачем ждать награды за выполненный контракт, если здесь и сейчас можно взять больше? Бой, хоть и недолгий, оказывается кровопролитным.";
            killCorovanQs.VictoryQS.DestroyAdventureBW();
            killCorovanQs.VictoryQS.FameBW(1);
            killCorovanQs.VictoryQS.GoldBW(20);
            // Each hero loses 2 Hp, because HpBW applies its amount per hero.
            killCorovanQs.VictoryQS.HpBW(-2);
            // Compared with helping, the win gives gold +20 instead of +10 and reputation -2
            // instead of +1, a swing of 3 reputation.
            killCorovanQs.VictoryQS.ReputationBW(-2);
            killCorovanQs.VictoryQS.XpBW(20);
            // Each of the ten ArtifactBW calls makes its own CreateChangeStr call. There are five
            // left-hand calls, then five right-hand calls, all with value 1.
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.LeftHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.LeftHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.LeftHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.LeftHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.LeftHand, 1));

            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 1));
            killCorovanQs.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 1));
            killCorovanQs.DefeatQS.Description =
                "Дождавшись сумерек, приключенцы нападают на караван из темноты. В конце концов, зачем ждать награды за выполненный контракт, если здесь и сейчас можно взять больше? Бой, хоть и недолгий, оказывается кровопролитным. Охрана побеждает второй раз за рейс.";
            // Defeat still ends the adventure and costs 2 reputation, with no rewards.
            killCorovanQs.DefeatQS.DestroyAdventureBW();
            killCorovanQs.DefeatQS.ReputationBW(-2);
        }
    }
}
