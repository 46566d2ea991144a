/*
 * Builds a quest with a two-way first choice. Letting the guards in ends the adventure at once
 * with rewards. Warning the bandits applies its own effects and opens two further choices. One of
 * them ends the adventure and queues a notification that carries a NewQuestBW for a follow-up
 * quest. The other is a fight, and both its win and its loss end the adventure.
 */
using Assets.Scripts.Artifacts;
using Assets.Scripts.Notifications;
using Assets.Scripts.Tools;

namespace Assets.Scripts.Quests.QuestInstances
{
    public class EnforceTheLawQuest : Quest
    {
        public EnforceTheLawQuest()
        {
            this.Header = "На страже закона";
            this.Description =
                "В гильдию с просьбой о помощи приходит один из офицеров городской стражи. По его словам, стражникам удалось обнаружить логово налетчиков, на днях успешно ограбивших один из гномьих банков. Планируется операция по штурму, но помещение здорово охраняется, а начальство не потерпит больших потерь. Поэтому ему нужны люди вроде вас, которые смогут проникнуть в шайку и действовать изнутри.\n(Вам кажется, что он имел в виду, что приключенцы неотличимы от преступников, но напрямую этого вслух сказано не было).";
            this.FirstStep.Decision = "На страже закона";
            this.FirstStep.Description =
                "Замаскировавшись под отъявленных негодяев, героям удается сойти за членов преступного мира. Главарь шайки соглашается нанять дополнительную охрану для своего склада. Наступает ночь штурма.";

            var mercenariesQS = this.FirstStep.AddQuestStep();
            mercenariesQS.Decision = "Впустить стражников";
            mercenariesQS.Description =
                "Дождавшись, пока большая часть бандитов уснет, приключенцы потихоньку отпирают тяжеленную дверь склада и, скрывшись в тени, наблюдают за начавшейся резней. Как только преимущество стражи становится очевидным, герои наносят победоносный решающий удар в спину бандитам, окончательно определивший победителей. Время получать награду.";
            // The guard branch is a leaf: the adventure ends with gold +12, fame +2, reputation +2
            // and XP +20.
            mercenariesQS.DestroyAdventureBW();
            mercenariesQS.GoldBW(12);
            mercenariesQS.FameBW(2);
            mercenariesQS.ReputationBW(2);
            mercenariesQS.XpBW(20);

            // This step has no DestroyAdventureBW, so it continues into agreementQS or
            // betrayBandits below.
            var banditsQs = this.FirstStep.AddQuestStep();
            banditsQs.Decision = "Предупредить бандитов";
            banditsQs.Description =
                "Работать на стражу, это шутка такая? Вы рассказываете главарю шайки о том, что готовится штурм склада. Подготовив засаду, бандиты вступают в бой и с трудом отбивают нападение стражи. Главарь благодарит вас, предлагает небольшую долю в предприятии и дальнейшее сотрудничество в будущем.";
            banditsQs.FameBW(1);
            banditsQs.ReputationBW(-2);
            banditsQs.XpBW(20);

            var agreementQS = banditsQs.AddQuestStep();
            agreementQS.Decision = "Долгосрочные вложения - это отлично";
            agreementQS.Description =
                "Недолго думая, вы соглашаетесь. Остается избегать лишнего внимания со стороны стражи, и денежки потекут рекой.";
            agreementQS.DestroyAdventureBW();
            agreementQS.FameBW(1);
            agreementQS.XpBW(10);
            // The notification, with appearance time 15, is built first so that a NewQuestBW can
            // be attached to it before it is wrapped in a NotificationBW.
            var thiefLocationNotif = new Notification("Наводка от главаря наёмников",
                "От главаря наёмников, которых вы не сдали стражникам пришла наводка на купца, путешествующего почти без охраны. Главарь предлагает вернуть ему половину золота купца за наводку.",
                15);

            // The notification carries a location name and a quest name, so the follow-up
            // adventure is created by that backwash rather than by this quest.
            thiefLocationNotif.NewQuestBW("Ривас", "ThiefAimingQuest");
            agreementQS.NotificationBW(thiefLocationNotif);

            // This is a fight at difficulty 36. If every step on the path applies its effects,
            // warning the bandits and then winning this fight totals XP 35, gold 40, fame +1 and
            // reputation -2.
            var betrayBandits = banditsQs.AddFightQuestStep(36, false);
            betrayBandits.Decision = "Мы возьмём всё";
            betrayBandits.VictoryQS.Description =
                "Зачем довольствоваться долей, когда можно взять все? Герои неожиданно атакуют потрепанных бандитов, в тяжелой битве перебив их всех до единого и реквизировав краденое. Вы всегда знали, что собственный бизнес намного лучше наемного труда - добыча составила больше, чем предлагали стражники и бандиты вместе взятые.";
            betrayBandits.VictoryQS.DestroyAdventureBW();
            betrayBandits.VictoryQS.GoldBW(40);
            betrayBandits.VictoryQS.XpBW(15);
            // Victory also grants a right-hand artifact from CreateChangeStr with value 2.
            betrayBandits.VictoryQS.ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 2));
            betrayBandits.DefeatQS.Description =
                "Зачем довольствоваться долей, когда можно взять все? Герои неожиданно атакуют потрепанных бандитов, однако привыкшие к грязным приёмам бандиты одерживают верх.";
            // Losing costs 2 reputation and still ends the adventure, with no gold or XP of its
            // own.
            betrayBandits.DefeatQS.ReputationBW(-2);
            betrayBandits.DefeatQS.DestroyAdventureBW();
        }
    }
}
