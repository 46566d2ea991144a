/*
 * Builds the poachers quest in the constructor as a graph of QuestStep and FightQuestStep objects.
 * Two opening branches, waiting for night (step2_1) or walking openly into the camp (step2_2), fan
 * out into choices and fights. Each fight splits into a VictoryQS and a DefeatQS. Some steps are
 * shared rather than copied: step2_1 and step5_1_1 are hung under several parents with
 * QuestSteps.Add, so editing either changes every path that reaches it. FirstStep is used without
 * being assigned here, so it must already be set when this body runs.
 */
using UnityEngine;
using Assets.Scripts.Fight;
using Assets.Scripts.Artifacts;

namespace Assets.Scripts.Quests.QuestInstances
{
    public class PoachersQuest : Quest
    {
        public PoachersQuest()
        {
            Header = "Браконьеры в эльфийском лесу";

            Description = "В написанном изящнейшим почерком обращении от короля Северного альянса" 
                + " эльфов Синрата высказывается просьба избавиться от лагеря браконьеров, " 
                + "расположенного на окраине леса.\nВ награду эльф обещает выслать несколько "
                + "эльфийских украшений, а также дальнейшее сотрудничество.";

            FirstStep.Decision = "Лагерь браконьеров";
            FirstStep.Description = "Партия наблюдает за лагерем издалека. Совершенно обычный ничем"
                + " не примечательный охотничий лагерь на десяток человек. Двое мужчин разделывают тушу,"
                + " ещё несколько бродят по лагерю, занимаясь повседневными делами. Остальные, видимо, на охоте.";

            // step2_1 is kept in a variable because lost fights and the retreat option later
            // re-enter it. Its three children are all childless steps that call
            // DestroyAdventureBW, so re-entering it always ends the quest in one more choice and
            // never leads back to the camp-entry branch.
            QuestStep step2_1 = FirstStep.AddQuestStep();
            step2_1.Decision = "Дождаться темноты";
            step2_1.Description = "Партия под покровом безлунной ночи без труда прокрадывается в лагерь."
                + " Охотники не выставляют часовых – явно не ожидают нападения. Уставшие от дневных трудов"
                + "  люди спят в палатках.";

            QuestStep step3_1_1 = step2_1.AddQuestStep();

            step3_1_1.Decision = "Устроить разгром";
            step3_1_1.Description = "Герои поджигают несколько палаток, переворачивают и ломают телегу, избивают" +
                " несколько выскочивших из палаток ошеломлённых людей. Затем приключенцы скрываются в ночи.\nВряд ли лагерь просуществует ещё хоть день.";

            // Wrecking the camp, compared with killing everyone (step3_1_2), gives 10 less GoldBW
            // and no Boots artifacts. In return it has ReputationBW -1 instead of -4 and FameBW 1
            // instead of none.
            step3_1_1.DestroyAdventureBW()
                .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                .GoldBW(15).ReputationBW(-1).FameBW(1).XpBW(25);

            QuestStep step3_1_2 = step2_1.AddQuestStep();
            step3_1_2.Decision = "Убить браконьеров";
            step3_1_2.Description = "Не ведая жалости, герои прокрадываются в палатки и вырезают спящими"
                + " людей одного за другим. Скорбной участи не удаётся избежать отцу двух мальчишек десяти и"
                + " двенадцати лет, которых он взял обучить охоте. Им тоже не удаётся избежать кровавой судьбы.\n" +
                "Дело сделано. Лагерь уничтожен, свидетелей нет, осталось только собрать всё ценное и можно возвращаться.";

            // This is the only option in the quest with Boots artifacts in its chain. It pays with
            // the harshest ReputationBW of this branch.
            step3_1_2.DestroyAdventureBW()
                .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Boots, 1))
                .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Boots, 1))
                .GoldBW(25).ReputationBW(-4).XpBW(25);

            QuestStep step3_1_3 = step2_1.AddQuestStep();
            step3_1_3.Decision = "Уйти";
            step3_1_3.Description = "Не в силах навредить честным труженикам, герои покидают лагерь.";

            // Leaving from the night approach gives nothing but ReputationBW -1.
            step3_1_3.DestroyAdventureBW().ReputationBW(-1);

            // step2_2 receives three children in this order: the warning talk (step3_2_1), leaving
            // (step3_2_2) and the attack fight (step4_2_1).
            QuestStep step2_2 = FirstStep.AddQuestStep();
            step2_2.Decision = "Войти в лагерь";
            step2_2.Description = "Герои, не таясь, входят в лагерь охотников. Мужчины заинтересовано смотрят на пришедших." + 
                " Держат оружие в пределах досягаемости.";

            QuestStep step3_2_1 = step2_2.AddQuestStep();

            step3_2_1.Decision = "Предупредить о недовольстве эльфов";
            step3_2_1.Description = "Партия выбирает героя, у которого лучше всего подвешен язык. Тот вещает" +
                " собравшимся вокруг него людям о возможной опасности их дальнейшего пребывания в лагере." +
                " Охотники не верят, говорят, что уже десятки лет их деды и отцы добывают дичь в этом лесу и не знают бед от эльфов.";


            // The returned FightQuestStep has its VictoryQS and DefeatQS filled in below. As with
            // every other step in these quests, each gets a Description and either
            // DestroyAdventureBW or children of its own.
            FightQuestStep step4_1_1 = step3_2_1.AddFightQuestStep(30, false);

            step4_1_1.Decision = "Избить несколько человек, чтобы они ощутили реальность угрозы";
            step4_1_1.VictoryQS.Description = "Героям без труда удаётся справиться с несколькими охотниками." +
                " Теперь они с меньшим недовериям относятся к предостережению об опасности. Воистину добрым" +
                " словом и кулаками можно сделать больше, чем просто добрым словом.";
            // Winning the intimidation fight is the only path in this quest with a positive
            // ReputationBW (+1). It also has the highest FameBW, at 2.
            step4_1_1.VictoryQS.DestroyAdventureBW()
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .GoldBW(15).ReputationBW(1).FameBW(2).XpBW(30);

            step4_1_1.DefeatQS.Description="Охотники прогоняют героев из лагеря";
            // A lost intimidation fight gets two children: a new leave step, step5_1_1, and the
            // reused step2_1 added just below.
            QuestStep step5_1_1 = step4_1_1.DefeatQS.AddQuestStep();
            step5_1_1.Decision = "Уйти восвояси";
            step5_1_1.Description = "Вы сделали всё что могли. Возможно, вернувшиеся люди внемлют предупреждениям," +
                " которые передадут им находящиеся сейчас в лагере.";
            // step5_1_1 carries only XpBW 5. It is reused as the leave option under step3_2_2 and
            // step4_2_1.DefeatQS, so changing it changes all three exits.
            step5_1_1.DestroyAdventureBW().XpBW(5);

            step4_1_1.DefeatQS.QuestSteps.Add(step2_1);//Делаем циклический переход
            //в состояние, когда герои ждут в кустах.

            QuestStep step3_2_2 = step2_2.AddQuestStep();
            step3_2_2.Decision = "Покинуть лагерь";
            step3_2_2.Description = "Герои уходят из лагеря охотников";
            // step3_2_2 creates no steps of its own. It only points at step5_1_1 and step2_1, so
            // leaving the camp offers the same two continuations as a lost fight.
            step3_2_2.QuestSteps.Add(step5_1_1);
            step3_2_2.QuestSteps.Add(step2_1);//Делаем циклический переход
            //в состояние, когда герои ждут в кустах.

            FightQuestStep step4_2_1 = step2_2.AddFightQuestStep(30, false);
            // This second fight hangs directly under step2_2, so attacking doesn't require trying
            // the warning first.
            step4_2_1.Decision = "Напасть, пока часть охотников отсутствует";
            step4_2_1.VictoryQS.Description = "Герои без жалости расправляются с охотниками.";

            // This VictoryQS still has children, so unlike the other victories it doesn't call
            // DestroyAdventureBW. Its XpBW 10 sits on the intermediate step, and step5_2_1 carries
            // another XpBW 10 of its own.
            step4_2_1.VictoryQS.XpBW(10);

            QuestStep step5_2_1 = step4_2_1.VictoryQS.AddQuestStep();
            step5_2_1.Decision = "Покинуть лагерь";
            step5_2_1.Description = "Остаётся надеяться, что остальные охотники поймут предостережение.";
            step5_2_1.DestroyAdventureBW()
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .GoldBW(20).ReputationBW(-2).FameBW(1).XpBW(10);

            // The ambush continues into three endings that differ only in who is spared. Their
            // ReputationBW values are -3, -3 and -4, their XpBW values are 30, 32 and 40, and
            // their FameBW values are 3, 1 and none.
            QuestStep step5_2_3 = step4_2_1.VictoryQS.AddQuestStep();
            step5_2_3.Decision = "Разделаться с оставшимися охотниками";
            step5_2_3.Description = "Партия устраивает засаду в лагере и убивает возвращающихся охотников"+
                " по одному. Один из мужчин возвращается с двумя детьми десяти-двеннадцати лет.";

            QuestStep step6_2_1 = step5_2_3.AddQuestStep();
            step6_2_1.Decision = "Отпустить охотника и детей";
            step6_2_1.Description = "У жестокости должен быть какой-то предел.\nЛагерь уничтожен, король леса будет"+
                " доволен.\nОсталось только собрать всё ценное и можно возвращаться.";
            step6_2_1.DestroyAdventureBW()
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .GoldBW(25).ReputationBW(-3).FameBW(3).XpBW(30);

            QuestStep step6_2_2 = step5_2_3.AddQuestStep();
            step6_2_2.Decision = "Отпустить детей";
            step6_2_2.Description = "Отца пришлось убить, чтобы он не сообщил о том, кто устроил уничтожение"+
                " лагеря. А детей удалось запугать. .\nЛагерь уничтожен, король леса будет доволен.\nОсталось"+
                " только собрать всё ценное и можно возвращаться.";
            step6_2_2.DestroyAdventureBW()
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                             .GoldBW(25).ReputationBW(-3).FameBW(1).XpBW(32);

            QuestStep step6_2_3 = step5_2_3.AddQuestStep();
            step6_2_3.Decision = "Убить всех";
            step6_2_3.Description = "Дело сделано. Лагерь уничтожен, свидетелей нет, осталось только" +
                " собрать всё ценное и можно возвращаться.";

            step6_2_3.DestroyAdventureBW()
                      .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                      .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1))
                      .GoldBW(25).ReputationBW(-4).XpBW(40);

            // A lost attack reuses the same two steps as step3_2_2, step2_1 and step5_1_1, but
            // adds them in reverse order.
            step4_2_1.DefeatQS.Description = "Охотники прогоняют героев из лагеря.";
            step4_2_1.DefeatQS.QuestSteps.Add(step2_1);
            step4_2_1.DefeatQS.QuestSteps.Add(step5_1_1);
        }
    }
}
