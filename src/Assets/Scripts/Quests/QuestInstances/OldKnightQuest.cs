/*
 * Builds a quest whose steps form a shared graph rather than a tree. The same step objects are
 * added as children of several parents, so the closing choices are written once and reached from
 * many paths. The first step offers apologising or demanding payment. Demanding leads on to
 * apologising, to attacking the knight in a fight at difficulty 32, or to taking a hostage, which
 * yields either 17 gold or 17 gold plus an artifact. Every path finishes in a leaf that ends the
 * adventure: one of the three closing choices, the send-17 step or the fight's defeat step.
 */
using Assets.Scripts.Artifacts;

namespace Assets.Scripts.Quests.QuestInstances {
    public class OldKnightQuest : Quest {
        public OldKnightQuest() {
            Header = "Возвращение долга";
            Description = "От лорда Инхрегарна приходит письмо в котором он просит взыскать небольшой долг в " +
                          "размере 50 золотых монет с рыцаря Бловеля «Старого Хрыча» Грума. В качестве платы за услугу " +
                          "лорд предлагает оставить себе треть суммы." +
                          "\nК письму прилагается набросок карты с местоположением поместья Грумов.";
            FirstStep.Decision = "Поместье Грумов";
            FirstStep.Description = "С первого взгляда становится ясно, что поместье знавало лучшие дни. " +
                                    "Каменное здание увито плющом и во многих местах покрыто трещинами." +
                                    "\nСудя по состоянию дороги, рыцарь Бловель редко принимал гостей." +
                                    "\nВнутри дома партию встречает сам владелец поместья и молодая девушка, которую он представляет своей внучкой. Бловель Грум, седой старик. Но руки его не дрожат и взгляд старого воина остёр." +
                                    "\nУзнав, что приключенцы прибыли по поводу долга Инхрегарна, Бловель тепло приветствует их и предлагает отобедать. Внучка поспешно накрывает скромный стол." +
                                    "\nПоев, герои предлагают рыцарю расплатиться, на что тот высказывает крайнее удивление. Бловель говорит, что Инхерегарн должен ему 50 золотых монет, так как проиграл в споре.  Предметом спора, не без гордости сообщает старый рыцарь, был бой на мечах, в котором ему удалось одолеть лорда.";

            //Success 1.
            QuestStep qsSuccess = FirstStep.AddQuestStep();
            qsSuccess.Decision = "Извиниться за недоразумение";
            qsSuccess.Description =
                "Герои благодарят Бловеля за обед и покидают поместье.";
            // qsSuccess and its three children are reused further down, so an edit to any of them
            // changes every branch that links to them.
            QuestStep goldSuccess = qsSuccess.AddQuestStep();
            goldSuccess.Decision = "Отправить лорду 35 золота вместо рыцаря.";
            goldSuccess.Description = "Вы решаете полностью удовлетворить условия Инхрегарна.";
            goldSuccess.DestroyAdventureBW();
            // The 35 comes out of the global gold total. Reached after the 17 taken by robbery or
            // by the won fight, the net gold is 17 - 35 = -18.
            goldSuccess.GoldBW(-35);
            goldSuccess.XpBW(25);
            goldSuccess.ReputationBW(1);
            goldSuccess.FameBW(1);
            QuestStep vengeSuccess = qsSuccess.AddQuestStep();
            vengeSuccess.Decision = "Отправить лорду гневное письмо";
            vengeSuccess.Description = "В письме вы упрекаете лорда во лжи и требуете, чтобы дальнейшие " +
                                              "дела с вами не содержали подобных недоразумений.";
            // Of the three closing choices, the letter gives the most XP (35) and reputation (2)
            // and has no gold cost.
            vengeSuccess.DestroyAdventureBW();
            vengeSuccess.XpBW(35);
            vengeSuccess.ReputationBW(2);
            vengeSuccess.FameBW(2);
            QuestStep failSuccess = qsSuccess.AddQuestStep();
            failSuccess.Decision = "Ничего не отправлять";
            failSuccess.Description = "Вы решаете не сообщать о результатах задания.";
            // Staying silent ends the adventure with XP +20, reputation +1 and no gold change.
            failSuccess.DestroyAdventureBW();
            failSuccess.XpBW(20);
            failSuccess.ReputationBW(1);
            //Success 2.
            QuestStep qsGetValue = FirstStep.AddQuestStep();
            qsGetValue.Decision = "Потребовать оплаты";
            qsGetValue.Description = "Бловель вскакивает из-за стола и нервно прохаживается по комнате, " +
                                     "причитая, коль низко пал Инхрегарн, что решил таким образом отомстить " +
                                     "старику, победившего его в честном бою. Время от времени рыцарь поглядывает " +
                                     "на отличный меч, висящий на стене.\nНа причитания деда в зал прибегает внучка.";
            // The same qsSuccess object becomes a second child here, so the apologise choice is
            // offered again after demanding payment.
            qsGetValue.QuestSteps.Add(qsSuccess);
            // The victory step gets no DestroyAdventureBW of its own, so after a win the adventure
            // ends only through the four leaves linked to it at the end.
            FightQuestStep qsAttackGetValue = qsGetValue.AddFightQuestStep(32, false);
            qsAttackGetValue.Decision = "Напасть на рыцаря";
            qsAttackGetValue.VictoryQS.Description =
                "Четверо героев против одного старика, что может быть проще. Партия обыскивает дом, " +
                "находит только 17 золотых монет. Также забирают меч старого рыцаря и оставляют " +
                "девушку рыдать над телом.";
            // The victory loot is 17 gold and a right-hand artifact with value 2.
            qsAttackGetValue.VictoryQS.GoldBW(17);
            qsAttackGetValue.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 2));
            qsAttackGetValue.DefeatQS.Description =
                "Герои бросаются на старика, надеясь легко одолеть. Однако тому, с поразительным для его возраста проворством, удаётся сорвать со стены меч и защищаться с оружием. После короткого боя становится ясно, почему, Инхерегану не удалось одолеть этого престарелого бога войны.\nПоджав израненные хвосты, партия убирается из поместья.";
            // Defeat is the fight's own leaf: the adventure ends with XP +15, fame +1 and
            // reputation -2.
            qsAttackGetValue.DefeatQS.DestroyAdventureBW();
            qsAttackGetValue.DefeatQS.XpBW(15);
            qsAttackGetValue.DefeatQS.FameBW(1);
            qsAttackGetValue.DefeatQS.ReputationBW(-2);
            QuestStep qsSteal = qsGetValue.AddQuestStep();
            qsSteal.Decision = "Схватить внучку в заложники";
            qsSteal.Description = "Один из героев хватает девушку и приставляет к горлу обеденный нож. " +
                "Опасаясь рисковать жизнью внучки, Бловель соглашается выплатить всё, что есть " +
                "и сообщает, что у него имеется только 17 монет.";
            //Steal 1
            QuestStep qsStealSelectMoney = qsSteal.AddQuestStep();
            qsStealSelectMoney.Decision = "Забрать 17 золотых";
            qsStealSelectMoney.Description = "Партия забирает деньги и покидает дом.\nРыцарь со злым прищуром глядит им в след.";
            // Taking the money gives 17 gold, and the adventure continues into the send-or-keep
            // choices.
            qsStealSelectMoney.GoldBW(17);
            QuestStep qsStealSeleclSend = qsStealSelectMoney.AddQuestStep();
            qsStealSeleclSend.Decision = "Отправить 17 золотых";
            qsStealSeleclSend.Description = "Вы отправляете ответное послание лорду, сообщая, что " +
                                    "это все деньги, которые удалось добыть.";
            qsStealSeleclSend.DestroyAdventureBW();
            qsStealSeleclSend.XpBW(30);
            // Sending the 17 takes it back out, so along the money-only hostage path the net gold
            // is 17 - 17 = 0, while XP +30 and reputation -2 still apply.
            qsStealSeleclSend.GoldBW(-17);
            qsStealSeleclSend.FameBW(1);
            qsStealSeleclSend.ReputationBW(-2);
            // The three closing choices from the apologise branch are reused here as alternatives
            // to sending the 17.
            qsStealSelectMoney.QuestSteps.Add(goldSuccess);
            qsStealSelectMoney.QuestSteps.Add(vengeSuccess);
            qsStealSelectMoney.QuestSteps.Add(failSuccess);
            //Steal 2
            QuestStep qsStealMore = qsSteal.AddQuestStep();
            qsStealMore.Decision = "Потребовать больше";
            qsStealMore.Description = "Бловель предлагает забрать единственное, что  у него ещё осталось " +
                                "ценного – верный меч. Партия забирает меч, деньги и покидает дом.\nРыцарь " +
                                "со злым прищуром глядит им в след.";
            // This option gives the same 17 gold plus the sword artifact. Its follow-ups are the
            // same four leaves used after the money-only option and after the won fight.
            qsStealMore.GoldBW(17);
            qsStealMore.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 2));
            qsStealMore.QuestSteps.Add(qsStealSeleclSend);
            qsStealMore.QuestSteps.Add(goldSuccess);
            qsStealMore.QuestSteps.Add(vengeSuccess);
            qsStealMore.QuestSteps.Add(failSuccess);

            // These links come last, after all four leaves exist. Because FightQuestStep picks its
            // outcome only when it runs, filling VictoryQS after construction is enough.
            qsAttackGetValue.VictoryQS.QuestSteps.Add(qsStealSeleclSend);
            qsAttackGetValue.VictoryQS.QuestSteps.Add(goldSuccess);
            qsAttackGetValue.VictoryQS.QuestSteps.Add(vengeSuccess);
            qsAttackGetValue.VictoryQS.QuestSteps.Add(failSuccess);
        }
    }
}
