/*
 * Builds the thieves quest in the constructor. From the cave the party either ambushes the goblins
 * in a fight or takes what loot is already there. A won fight then offers returning the goods or
 * keeping them. Keeping them and the early looting branch both lead to the same two ending steps,
 * step4_1_2 and step4_1_3, which are created once and shared by reference. As in the other quests,
 * steps with children leave out DestroyAdventureBW and childless steps call it. FirstStep must
 * already be set when this body runs.
 */
using UnityEngine;
using Assets.Scripts.Fight;
using Assets.Scripts.Artifacts;


namespace Assets.Scripts.Quests.QuestInstances
{
    public class PunishThievsQuest:Quest
    {
        public PunishThievsQuest()
        {
            Header = "Наказать воришек";
            Description = "От одного из городских аристократов пришло письмо, в котором рассказывается"+
                " о том, что аристократа обокрала шайка гоблинов, повадившаяся воровать по ночам из человеческого"+
                " города. Человек, принесший письмо  - следопыт, который выяснит местонахождение логова этой шайки."+
                " Далее в письме идет скучное описание действий, которые следует сотворить с гоблинами, прежде чем"+
                " вернуть украденное законному владельцу.";

            FirstStep.Decision = "Наказать воришек";
            FirstStep.Description = "Поплутав по холмам и полям, приключенцы находят пещеру, по описанию"+
                " похожую на искомое логово. Внутри нет гоблинов, но свалено в кучу наворованное добро."+
                " Следопыт, сверившись со списком украденного, говорит, что это не все вещи, которые нужно вернуть.";

            // challengeFightStep becomes the first child of FirstStep. robTheLoot, created at the
            // end of the constructor, is the second.
            FightQuestStep challengeFightStep = FirstStep.AddFightQuestStep(28, false);

            challengeFightStep.Decision = "Устроить засаду";

            challengeFightStep.VictoryQS.Description = "Рассредоточившись вокруг пещеры, герои устраивают"+
                " классическую ловушку. Спустя каких-то несколько часов к пещере, воровато оглядываясь,"+
                " приближается шайка мелких зеленых уродцев со здоровенными мешками. Несколько минут -"+
                " и в этом мире становится на несколько гоблинов меньше, а мешки меняют владельцев. Теперь"+
                " все сходится со списком.";

            // The victory step carries GoldBW 30, HpBW -1 and XpBW 10 but no DestroyAdventureBW,
            // because the choice of what to do with the goods still follows it.
            challengeFightStep.VictoryQS.GoldBW(30).HpBW(-1).XpBW(10);

            challengeFightStep.DefeatQS.Description = "Рассредоточившись вокруг пещеры, герои устраивают" +
    " классическую ловушку. Спустя каких-то несколько часов к пещере, воровато оглядываясь, приближается"+
    " шайка мелких зеленых уродцев со здоровенными мешками. Партия нападает, но гоблины, загнанные в угол дерутся"+
    " как черти. Героям приходится отступить";
            // A lost ambush is a dead end: it has DestroyAdventureBW with no other values and no
            // children.
            challengeFightStep.DefeatQS.DestroyAdventureBW();

            QuestStep step3_1_1 = challengeFightStep.VictoryQS.AddQuestStep();
            step3_1_1.Decision = "Вернуть награбленное";
            step3_1_1.Description = "Уже на обратном пути вам приходит в голову, что неплохо было бы путешествовать" +
                " с вьючными мулами - чертовы мешки оказываются куда тяжелее, чем можно было ожидать. Впрочем, до"+
                " города все равно удается добраться, хоть и не быстро.";
            // Returning the goods carries GoldBW -20 against the 30 on the victory step. It is the
            // only ending here with FameBW and a positive ReputationBW.
            step3_1_1.DestroyAdventureBW().FameBW(2).GoldBW(-20).ReputationBW(2).XpBW(10);

            QuestStep step3_1_2 = challengeFightStep.VictoryQS.AddQuestStep();
            step3_1_2.Decision = "Оставить награбленное себе";
            step3_1_2.Description = "А почему, собственно, нам заплатят меньше, чем можно выручить за эти вещи?" +
                " С такими мыслями приключенцы, упокоив попытавшегося помешать героям следопыта, они прячут"+
                " тело и собирают трофеи.";
            // Keeping the goods adds only GoldBW 3 and the XpBW 1 below. The shared ending steps
            // carry DestroyAdventureBW.
            step3_1_2.GoldBW(3);

            // Keeping the loot gives only 1 xp.
            step3_1_2.XpBW(1);// Достижение заключается только в деньгах.
            //Это чтобы не было бонуса по приключениям, когда игрок ворует всё.
            
            QuestStep step4_1_2 = step3_1_2.AddQuestStep();
            step4_1_2.Decision = "Cоставлять скорбное письмо о провале задания";
            step4_1_2.Description = "В письме вы подробно описываете, что удалось найти только растерзанный"+
                " гоблинами труп следопыта.";
            // This ending is shared with robTheLoot, so its bare DestroyAdventureBW applies to
            // both routes. step4_1_3 differs from it only by ReputationBW -1.
            step4_1_2.DestroyAdventureBW();

            QuestStep step4_1_3 = step3_1_2.AddQuestStep();
            step4_1_3.Decision = "Не сообщать о результатах задания";
            step4_1_3.Description = "Лучше не вспоминать о том, что произошло.";
            step4_1_3.DestroyAdventureBW().ReputationBW(-1);


            QuestStep robTheLoot = FirstStep.AddQuestStep();
            robTheLoot.Decision = "Забираем, что есть и уходим";
            robTheLoot.Description = "Действительно, вам эти вещи пригодятся больше, чем аристократу,"+
                " который и так богат. Быстренько упокоив попытавшегося помешать героям следопыта, они прячут тело"+
                " и собирают трофеи.";
            // robTheLoot skips the fight. It gives GoldBW 8, XpBW 8 and a RightHand artifact, then
            // continues to the same two endings as step3_1_2.
            robTheLoot.GoldBW(8).XpBW(8).ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.RightHand, 1));
            // These Add calls attach the existing instances from step3_1_2 rather than new ones,
            // so editing either ending changes it for both branches.
            robTheLoot.QuestSteps.Add(step4_1_2);
            robTheLoot.QuestSteps.Add(step4_1_3);
        }
    }
}
