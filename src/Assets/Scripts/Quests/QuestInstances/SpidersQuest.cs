/*
 * Builds a branching tree of QuestStep objects under the FirstStep inherited from Quest. A robbery
 * branch leads straight into one fight. A search branch splits into a fast path and a careful path
 * through the forest, and both end in fights at the lair. Each AddQuestStep or AddFightQuestStep
 * call appends a child to the step it is called on and returns it, so the order of those calls
 * fixes the index that QuestManager.TakeDecision receives for each choice. One step object is
 * reused on both forest paths.
 */
namespace Assets.Scripts.Quests.QuestInstances
{
    /// <summary>
    /// Лорд и пауки.
    /// </summary>
    public class SpidersQuest : Quest
    {
        /// <summary>
        /// Must stay parameterless, because QuestManager.GetQuest creates quests with
        /// Activator.CreateInstance(type) and passes no arguments.
        /// </summary>
        public SpidersQuest()
        {
            Header = "Одинокий лорд";

            Description = "Престарелый лорд Сельту направил запрос в Гильдию с просьбой о помощи. В окрестностях фамильного поместья постоянно пропадают слуги, нужно найти причину исчезновений и устранить её.";

            FirstStep.Decision = "Прибытие";
            FirstStep.Description = "Поместье расположено в глуши, здание обветшало и явно нуждается в ремонте. Снаружи приключенцев никто не встречает, внутри тихо и пусто, пыльные углы затянуты паутиной. Лорд обнаруживается в зале для приема посетителей, усталый и сраженный горем - вместе со слугами недавно пропал и его сын. Разъяренный, он попытался выбить из оставшихся слуг хоть какие-то сведения, но они разбежались в страхе. Теперь здесь не осталось никого, кроме графа.";
            // This is the first child of FirstStep, so it is choice index 0, and the search branch
            // added after it becomes index 1.
            QuestStep qSPoachers = FirstStep.AddQuestStep();
            qSPoachers.Decision = "Ограбить поместье";
            qSPoachers.Description = "Переглянувшись, приключенцы начинают окружать старика. В конце концов, ему и так недолго осталось, а деньги нужнее живым. Побледневший граф неуверенно обнажает меч и пятится к стене.";
            // The 30 is passed as the dc argument of the FightQuestStep constructor; the other
            // fights in this quest use 34, 36, 37 and 38. The fight is the only child of
            // qSPoachers, so the robbery path offers a single choice.
            FightQuestStep fightObrabotatsQS = qSPoachers.AddFightQuestStep(30);
            fightObrabotatsQS.Decision = "Напасть";
            fightObrabotatsQS.VictoryQS.Description = "Оказывается, кровь у аристократов вполне себе обычного цвета, а вовсе не голубого. И она так же, как и любая другая, имеет тенденцию пачкать всё вокруг.";
            // VictoryQS and DefeatQS get no child steps here, so both are leaves and IsLast is
            // true for each.
            fightObrabotatsQS.VictoryQS.DestroyAdventureBW();
            fightObrabotatsQS.VictoryQS.GoldBW(30);
            // CreateChangeStr takes a slot from ArtifactEnum and the number 2. This victory grants
            // the RightHand item, and the sneak-attack victory further down uses LeftHand with the
            // same number.
            fightObrabotatsQS.VictoryQS.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.RightHand, 2));
            fightObrabotatsQS.VictoryQS.XpBW(8);
            fightObrabotatsQS.DefeatQS.Description = "Одно из двух - или чертов старый хрыч продал душу всем дьяволам преисподней, или его жадность помогает ему совершить невозможное - обратить в бегство славных героев!";
            fightObrabotatsQS.DefeatQS.DestroyAdventureBW();
            // ReputationBW(-3) is the largest penalty in this quest; the other defeats use -1 or
            // have no reputation call at all.
            fightObrabotatsQS.DefeatQS.ReputationBW(-3);

            // Index 1 under FirstStep. Its children are the fast path at index 0 and the careful
            // path at index 1.
            QuestStep qSFindSignsPariahs = FirstStep.AddQuestStep();
            qSFindSignsPariahs.Decision = "Искать следы пропавших";
            qSFindSignsPariahs.Description = "Осмотрев окрестности поместья, группа находит сравнительно свежий след, ведущий в лес. Примятая трава, кровь на земле и… опять паутина?\nЛес выглядит под стать поместью - тёмный, мрачный и безмолвный - отсутствие привычных лесных звуков заставляет героев поежиться.";
            QuestStep qSFauna = qSFindSignsPariahs.AddQuestStep();
            qSFauna.Decision = "Идти быстро";
            qSFauna.Description = "Решив, что не стоит оставаться в этом гиблом месте надолго, группа в здоровом темпе идёт по следу. Напряжение, вызванное зловещей атмосферой, играет положительную роль - когда из тени деревьев абсолютно бесшумно появляются здоровенные пауки, группа встречает их, ощетинившись оружием.";
            // Unlike the robbery fight, this VictoryQS is not a leaf: it gets two children below
            // it, burning the lair at index 0 and the sneak attack at index 1. DefeatQS stays a
            // leaf.
            FightQuestStep fightSpidersQS = qSFauna.AddFightQuestStep(34);
            fightSpidersQS.Decision = "Сражаться";
            fightSpidersQS.DefeatQS.Description = "Вы на такое не подписывались. С трудом оторвавшись от все прибывающих и прибывающих пауков, изрядно потрепанная группа героически отступает из леса. В конце концов, проблема и сама себя решит - пауки сожрут всю окрестную живность, а затем и друг друга. Жаль, денег за это получить уже не выйдет.";
            fightSpidersQS.DefeatQS.DestroyAdventureBW();
            fightSpidersQS.DefeatQS.XpBW(8);
            fightSpidersQS.DefeatQS.ReputationBW(-1);
            fightSpidersQS.VictoryQS.Description = "Какими бы большими они ни были, но это всего лишь пауки. И пускай они ростом почти по пояс человеку и вполне могут достать достать своими хелицерами до жизненно важных органов, но что такое хелицеры против закаленной стали в руках злобных ублюдков? Цинично расправившись с несчастными восьминогими, группа углубляется в лес.\nНаконец, след выводит группу к провалу в склоне холма. Вокруг огромное количество паутины, в которой видны кости и высохшие оболочки лесных животных.\nИз темноты провала доносится отвратительная вонь и чавкающие звуки.";

            // The burn option exists twice as separate objects. This one sits under the fast
            // path's victory, and qSSmoke sits under the careful path, each with its own fight (dc
            // 36 here, 38 there) and its own rewards.
            QuestStep qSBurn = fightSpidersQS.VictoryQS.AddQuestStep();
            qSBurn.Decision = "Выкурить врага из его логова";
            qSBurn.Description = "Пламя быстро охватывает паутину, радостно освещая мрачные окрестности. Огонь пробирается внутрь, и спустя совсем небольшое время, под громкий треск горящей паутины, из глубины провала с леденящим визгом с трудом вылезает огромный горящий паук. Чудовище ослеплено светом и болью, но это все равно не выглядит легкой битвой.";
            FightQuestStep fightWinB = qSBurn.AddFightQuestStep(36);
            fightWinB.Decision = "Сразиться с паучищем";
            fightWinB.VictoryQS.Description = "Наконец, чудовище повержено. Переглянувшись, перемазанные кровью и паучьим ихором герои победоносно воздевают оружие к небу.\nПриключенцы очень любят деньги. Группа спешит за наградой быстро, словно стая лесных зверей, бегущая от лесного пожара.";
            fightWinB.VictoryQS.DestroyAdventureBW();
            fightWinB.VictoryQS.GoldBW(35);
            fightWinB.VictoryQS.XpBW(24);
            fightWinB.VictoryQS.ReputationBW(2);
            fightWinB.DefeatQS.Description = "Ослепленное огнем и яростью чудовище расшвыривает приключенцев, как сухие листья. Выйдя из сражения и с трудом выбравшись из леса, перемазанные кровью и пеплом герои зачарованно смотрят на пылающие деревья и охваченное огнем поместье. Похоже, проблема с пауками всё-таки решена, жаль, что некому будет по достоинству оценить этот нелегкий труд.";
            fightWinB.DefeatQS.DestroyAdventureBW();
            fightWinB.DefeatQS.XpBW(24);

            // Created here as the second child of the fast path's victory, and later also appended
            // to qSFindStealth. The same object, its fight and both outcomes are therefore
            // reachable from both forest paths, and any edit to it changes both.
            QuestStep qSSneakPariah = fightSpidersQS.VictoryQS.AddQuestStep();
            qSSneakPariah.Decision = "Атаковать внезапно";
            qSSneakPariah.Description = "Осторожно ступая, группа спускается в темноту, стараясь избегать паутины и костей под ногами. В глубине пещеры неловко ворочается громадная туша паука, ростом заметно больше человека. Все внимание чудовища занято его отвратительным пиршеством - коконом с очередной неудачливой жертвой.";
            // dc 37 carries the richest victory in this quest: 40 gold, 30 XP, reputation 4 and a
            // LeftHand artifact.
            FightQuestStep fightWinN = qSSneakPariah.AddFightQuestStep(37);
            fightWinN.Decision = "Сразиться с паучищем";
            fightWinN.VictoryQS.Description = "Хоть герои и напали внезапно и со спины (как и следует поступать героям - приходить на помощь в последний момент!), но битва оказалась нелегкой. К счастью, размеры паука сыграли с ним злую шутку - в критический момент чудовище, столкнувшись со стеной пещеры, вызвало небольшой обвал, завершивший битву в пользу приключенцев. Отдышавшись и проверив коконы, приключенцы обнаружили, что часть людей еще жива - включая недавно пропавшего наследника графа. Дело за малым - привести их в чувство и отправиться за наградой.";
            fightWinN.VictoryQS.DestroyAdventureBW();
            fightWinN.VictoryQS.GoldBW(40);
            fightWinN.VictoryQS.XpBW(30);
            fightWinN.VictoryQS.ArtifactBW(Artifacts.ArtifactFactory.CreateChangeStr(Artifacts.ArtifactEnum.LeftHand, 2));
            fightWinN.VictoryQS.ReputationBW(4);
            fightWinN.DefeatQS.Description = "Атаковать паука в его же логове оказалось не лучшей идеей - оказалось, что проклятая тварь прекрасно видит в темноте и, несмотря на размеры, очень проворна. К счастью, недостаточно проворна, чтобы выбраться из под обвала, устроенного группой при отступлении. Вот только судя по ворочающимся камням и леденящему визгу с той стороны завала, этого оказалось недостаточно для того, чтобы упокоить чудовище. Будучи не в состоянии дальше сражаться из-за ранений, приключенцы решают отступить, пока паук не выбрался наружу. Увы, эта миссия провалена.";
            fightWinN.DefeatQS.DestroyAdventureBW();
            fightWinN.DefeatQS.XpBW(20);
            fightWinN.DefeatQS.ReputationBW(-1);

            // Careful path, index 1 under the search step. It has no fight of its own, so its
            // children go straight to the choices at the lair.
            QuestStep qSFindStealth = qSFindSignsPariahs.AddQuestStep();
            qSFindStealth.Decision = "Идти осторожно";
            qSFindStealth.Description = "Лес словно бы вымер - не слышно ничего, кроме завывания ветра и нет никаких признаков жизни, кроме уже привычной паутины. Безуспешно пытаясь подавить ощущение, что за ними кто-то наблюдает, приключенцы бесшумно продвигаются в лес.\nНаконец, след выводит группу к провалу в склоне холма. Вокруг огромное количество паутины, в которой видны кости и высохшие оболочки лесных животных.\nИз темноты провала доносится отвратительная вонь и чавкающие звуки.";

            // Index 0 under the careful path. The shared sneak attack is appended after it and
            // becomes index 1.
            QuestStep qSSmoke = qSFindStealth.AddQuestStep();
            qSSmoke.Decision = "Выкурить врага из его логова";
            qSSmoke.Description = "Пламя быстро охватывает паутину, радостно освещая мрачные окрестности. Огонь пробирается внутрь, и спустя совсем небольшое время, под громкий треск горящей паутины, из глубины провала с леденящим визгом с трудом вылезает огромный горящий паук. К несчастью, на свет и звуки битвы, похоже, сползаются все окрестные пауки.";
            // Its DefeatQS gives XpBW(28), more than the 24 from the fast path's burn defeat, and
            // has no reputation call.
            FightQuestStep fightWinSneakPariah = qSSmoke.AddFightQuestStep(38);
            fightWinSneakPariah.Decision = "Сразиться с пауками";
            fightWinSneakPariah.VictoryQS.Description = "Наконец, последний паук повержен.Переглянувшись, перемазанные кровью и паучьим ихором герои победоносно воздевают оружие к небу.\nПриключенцы очень любят деньги. Группа спешит за наградой быстро, словно стая лесных зверей, бегущая от лесного пожара.";
            fightWinSneakPariah.VictoryQS.DestroyAdventureBW();
            fightWinSneakPariah.VictoryQS.GoldBW(35);
            fightWinSneakPariah.VictoryQS.XpBW(24);
            fightWinSneakPariah.VictoryQS.ReputationBW(2);
            fightWinSneakPariah.DefeatQS.Description = "Их оказалось слишком много. Бежав из сражения и с трудом выбравшись из леса, перемазанные кровью и пеплом герои зачарованно смотрят на пылающие деревья и охваченное огнем поместье. Похоже, проблема с пауками всё-таки решена, жаль, что некому будет по достоинству оценить этот нелегкий труд.";
            fightWinSneakPariah.DefeatQS.DestroyAdventureBW();
            fightWinSneakPariah.DefeatQS.XpBW(28);
            // Adding an existing step instead of calling AddQuestStep shares the node rather than
            // copying it. QuestStep holds no parent link, so the shared step cannot tell which
            // path led to it. QuestSteps has a protected setter, but the list itself is public, so
            // Add works from here.
            qSFindStealth.QuestSteps.Add(qSSneakPariah);
        }
    }
}
