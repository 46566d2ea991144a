/*
 * Sets up a quest whose tree passes through single-choice steps into a brawl, where the party
 * picks a side or tries to separate the fighters. Each fight's VictoryQS gets a Notification that
 * names a follow-up quest, so the side chosen decides which later quest is offered. Both fight
 * steps are reachable twice: directly from the brawl step, and again through the peacemaking step,
 * which appends the same objects instead of building new ones.
 */
using Assets.Scripts.Notifications;

namespace Assets.Scripts.Quests.QuestInstances
{
    /// <summary>
    /// Встреча в таверне.
    /// </summary>
    public class TavernMeetingQuest : Quest
    {
        /// <summary>
        /// Must stay parameterless, because QuestManager.GetQuest builds quests through
        /// Activator.CreateInstance.
        /// </summary>
        public TavernMeetingQuest()
        {
            Header = "Встреча в таверне";

            Description = "Ваш информатор Холист прислал вам письмо, в котором сообщает о планируемой встрече в короля эльфов Северного альянса эльфов Синрата и лорда Вендигрота, сира Инхрегарна. Местом выбрана таверна \"Под оком Всевышнего\" находящаяся на пересечении дорог ведущих в Метар и Хелабаим.\n"
                          + "Вполне вероятно, что на этой встрече может произойти что-нибудь интересное.";

            FirstStep.Decision = "Партия заходит в таверну";
            FirstStep.Description =
                "Таверна чистая и ухоженная. За одним из столов сидит пара монахов, ещё за двумя несколько местных крестьян. В центре таверны в небольшой компании восседает небезызвестный паладин Роджер \"Карающая длань Господа\" Справедливый.\n"
                + "Герои проходят за соседний столик и занимают места. Они коротают время, слушая истории приключений паладина, в ожидании встречи короля эльфов и людского лорда.";
            QuestStep qTavern = FirstStep.AddQuestStep();
            qTavern.Decision = "Ждать";
            qTavern.Description =
                "В таверну вошли шестеро эльфов. Разговоры на минуту смолкли и все взгляды устремились на них. Эльфы выбрали место рядом со стеной. Вскоре к ним подсел паладин и заговорил на эльфийском.\n"
                + "Часом позже, в сопровождении трёх воинов в дверь вошёл лорд Вендигрота сир Инхрегарн.\n"
                + "Он подошёл к эльфам, те встали. Он поздоровался с ними на ломаном эльфийском. Эльфы снисходительно улыбнулись. Дальнейшие переговоры лорд вёл на всеобщем.";
            // An effect on a middle step. QuestManager.TakeDecision runs a step's backwashes as
            // soon as the step is entered, not only at a leaf, so this applies when the player
            // chooses to wait.
            qTavern.XpBW(4);
            QuestStep qTalk = qTavern.AddQuestStep();
            qTalk.Decision = "Следить за ходом переговоров";
            qTalk.Description =
                "Постепенно накал переговоров нарастал. Пальцы охранников лорда то и дело нервно сжимали рукояти мечей.\n"
                + "Внезапно эльф, ведущий переговоры, вскрикнул и схватился за окровавленное плечо. В нём торчал арбалетный болт, влетевший сквозь распахнутое окно.\n"
                + "Хаос ворвался в таверну. Эльфы молниеносно заняли оборонительную позицию в углу таверны, ощетинившись клинками. Секундой позже лорд и его охрана обнажили своё оружие. Роджер Справедливый с сожалением поставил полную кружку пива на стол. Дольше всех возился трактирщик – он заряжал под стойкой тяжёлый арбалет.\n"
                + "Кратчайший путь эльфов к выходу пролегает мимо столика с партией.";
            QuestStep qDialog = qTalk.AddQuestStep();
            qDialog.Decision = "Выхватить оружие и быть готовым к бою";
            qDialog.Description = "Эльфы прорываются к выходу. У одного из них завязывается стычка с воином лорда. Остальные воины с обеих сторон тут же вмешиваются в конфликт, кругом звенит сталь.";

            // These fights pass true as oneResult, while the fights in the other quests here keep
            // the default false. They become indices 0 and 1 under qDialog, and the peacemaking
            // step added after them is index 2.
            FightQuestStep fightElfsQS = qDialog.AddFightQuestStep(45, true);
            fightElfsQS.Decision = "Помочь оказавшимся в западне эльфам";
            fightElfsQS.VictoryQS.Description = "Благодаря вмешательству партии, эльфам удаётся прорваться к выходу, оставив лишь двоих прикрывать отход.\nСкача прочь от таверны, лидер эльфов благодарит вас за помощь и обещает связаться с вами позже.";
            fightElfsQS.VictoryQS.XpBW(40);
            fightElfsQS.VictoryQS.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.Ring1, 2));
            fightElfsQS.VictoryQS.FameBW(3);
            fightElfsQS.VictoryQS.DestroyAdventureBW();
            // The 15f is the Notification constructor's third argument. NewQuestBW below receives
            // a header and a class name of the form QuestManager.GetQuest looks up in the
            // QuestInstances namespace.
            var notification =
                new Notification("Браконьеры в эльфийском лесу",
                                 "В написанном изящнейшим почерком обращении от короля Северного альянса эльфов Синрата высказывается просьба избавиться от лагеря браконьеров, расположенного на окраине леса.\nВ награду эльф обещает выслать несколько эльфийских украшений, а также дальнейшее сотрудничество."
                                 , 15f);
            notification.NewQuestBW("Лагерь браконьеров", "PoachersQuest");
            fightElfsQS.VictoryQS.NotificationBW(notification);

            // Siding with the humans uses dc 40 instead of 45 and pays GoldBW(40) in place of the
            // artifact. Both sides give XpBW(40) and FameBW(3).
            FightQuestStep fightHumanQS = qDialog.AddFightQuestStep(40, true);
            fightHumanQS.Decision = "Помочь людям";
            fightHumanQS.VictoryQS.Description = "Благодаря вмешательству партии трое эльфов убиты, двое пленены и лишь лидеру эльфов, ценой самопожертвования сородичей удаётся бежать.\nЛорд Инхрегарн щедро благодарит партию за помощь и обещает связаться позднее.";
            fightHumanQS.VictoryQS.XpBW(40);
            fightHumanQS.VictoryQS.GoldBW(40);
            fightHumanQS.VictoryQS.FameBW(3);
            fightHumanQS.VictoryQS.DestroyAdventureBW();
            var notificationG9 =
                new Notification("Возвращение долга",
                                 "От лорда Инхрегарна приходит письмо в котором он просит взыскать небольшой долг в размере 50 золотых монет с рыцаря Бловеля «Старого Хрыча» Грума. В качестве платы за услугу лорд предлагает оставить себе треть суммы.\nК письму прилагается набросок карты с местоположением поместья Грумов."
                                 , 15f);
            notificationG9.NewQuestBW("Поместье Грумов", "OldKnightQuest");
            fightHumanQS.VictoryQS.NotificationBW(notificationG9);

            // Entering this step applies HpBW(-20) and then offers the same two fight objects
            // again, as index 0 for the elves and index 1 for the humans. If that loss leaves the
            // party Dead, QuestManager.RunBackwashes hides the panel and removes the party.
            QuestStep qDefend = qDialog.AddQuestStep();
            qDefend.Decision = "Попытаться разнять дерущихся";
            qDefend.Description = "Оказавшись между молотом и наковальней, партии придётся выбрать сторону";
            qDefend.HpBW(-20);
            qDefend.QuestSteps.Add(fightElfsQS);
            qDefend.QuestSteps.Add(fightHumanQS);
        }
    }
}
