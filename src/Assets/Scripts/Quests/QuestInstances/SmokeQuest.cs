using UnityEngine;
using Assets.Scripts.Fight;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Logger;
using Assets.Scripts.Adventure;
using Assets.Scripts.Base.BaseWorld;
using Assets.Scripts.Quests;

namespace Assets.Scripts.Quests.QuestInstances
{
    /// <summary>
    /// Sorcerer's smoke quest. The player can attack at once, or listen first and then either help
    /// the sorcerer or attack.
    /// </summary>
    public class SmokeQuest:Quest
    {
        public SmokeQuest()
        {
            Header = "Гадание по дыму";
            Description = "К вам приходит с просьбой делегация хмурых крестьян. " +
                "Немного помявшись, они говорят, что речь пойдет об урожае. " +
                "Увидев, как вы начинаете меняться в лице, крестьяне спешно поясняют, что местный колдун насылает " +
                "порчу на их поля. Скоро жатва, и лучше уж заплатить наемникам сейчас, чем остаться без средств к" +
                " существованию позже.";

            FirstStep.Decision = "Хижина";
            FirstStep.Description = "На холме вдалеке от деревни приключенцы находят одинокую хижину. Внутри довольно тесно, удушливо пахнет дымом, с потолочных балок свисают различные травы и облезлые чучела летучих мышей. За низким столом, уставленным свечами и плошками с какой-то дрянью сгорбился старик.\n\"Духи поведали мне о вашем приходе.\"\nСкрипучий голос заставляет партию вздрогнуть.Колдун не выглядит особо устрашающе, скорее ужасно старым.Судя по всему, даже если не решить эту проблему прямо сейчас, в скором времени она решится сама собой.\n\"Вижу, вижу, как вас терзают сомнения. Слушайте же, и не говорите, что не слышали.\"";

            FightQuestStep Step2_1 = FirstStep.AddFightQuestStep(35, false);

            Step2_1.Decision = "Атаковать, пока не поздно";
            Step2_1.VictoryQS.Description = "\"Глупцы.\" - хрипит колдун, рассыпаясь жирным пеплом. \"Проклятые глупцы.\"\nОт опрокинутых в бою свечей пламя распространяется по хижине.Покинув обитель сумасшедшего старика, герои под насмешливое карканье непонятно откуда слетевшихся ворон идут в деревню за обещанными деньгами.";
            Step2_1.VictoryQS.DestroyAdventureBW().GoldBW(15).ReputationBW(2).FameBW(1).XpBW(20);

            Step2_1.DefeatQS.Description = "Каким бы старым он ни казался - колдун есть колдун. Не сумев совладать с противником напрямую, герои тактически покидают хижину, подручными средствами подперев дверь. Будь он хоть трижды колдуном, пусть-ка попробует выбраться из горящей хижины. Осталось сообщить крестьянам о том, что проблема решена.";
            // Losing the fight still pays the same gold, reputation and fame as winning, only with
            // less xp (12 against 20).
            Step2_1.DefeatQS.DestroyAdventureBW().GoldBW(15).ReputationBW(2).FameBW(1).XpBW(12);

            QuestStep Step2_2 = FirstStep.AddQuestStep();
            Step2_2.Decision = "Выслушать колдуна";
            Step2_2.Description = "Колдун рассказывает, что в этих землях лежат древние могильники, набитые неотмщенными мертвецами. Однажды их неспокойный сон уже был нарушен - но в тот раз все обошлось благодаря прадеду колдуна, сковавшему мертвецов заклинанием. С тех пор его потомки присматривают за этими землями, готовые предотвратить беду - но несколько дюжин лет назад поблизости проложили торговый тракт, и со временем появилась деревня. Мертвецы почуяли живых, и их ненависть понемногу расшатывает оковы заклинания. Если оно падет - худо придется не только деревне, но и всей провинции. Сам колдун сделать ничего не может, поскольку большая часть его сил уходит на поддержание заклинания. Крестьяне же народ упертый и на уговоры не поддаются. Чтобы заставить их сняться с места, нужны решительные меры.";

            QuestStep Step3_2_1 = Step2_2.AddQuestStep();
            Step3_2_1.Decision = "Помочь колдуну";
            Step3_2_1.Description = "Дождавшись ночи, партия поджигает поля. Хотя спустя некоторое время в деревне и поднимается тревога, к утру от полей не остается почти ничего. Вернувшись к колдуну, герои застают его на пороге хижины.\n\"Предсказываю, не будет здесь урожая. Не смогут они прокормиться, уйдут.\" - без особого торжества в голосе произносит колдун, мрачно глядя на сизый дым, стелящийся над выгоревшими полями. \"К несчастью, нет у меня золота, чтобы наградить вас. Но есть кое-что другое.\" - Покряхтывая, старик извлекает из сундука в глубине хижины увесистый сверток и отдает его героям.Лучше, чем ничего.\nРаспрощавшись с колдуном, партия возвращается домой со смешанными чувствами.";

            // Helping pays no gold. It gives a Belt artifact with a value of 2, where every other
            // artifact here uses 1.
            Step3_2_1.DestroyAdventureBW()
                     .ArtifactBW(ArtifactFactory.CreateChangeStr(ArtifactEnum.Belt, 2))
                     .XpBW(30).ReputationBW(-2).FameBW(1);

            FightQuestStep Step3_2_2 = Step2_2.AddFightQuestStep(35, false); 
            Step3_2_2.Decision = "Напасть на колдуна";

            // The later attack copies both outcomes from the early one, so changes to Step2_1's
            // results also change it. Any changes to those steps must come before these CopyFrom
            // calls.
            Step3_2_2.VictoryQS.CopyFrom(Step2_1.VictoryQS);
            Step3_2_2.DefeatQS.CopyFrom(Step2_1.DefeatQS);



        }
    }
}
