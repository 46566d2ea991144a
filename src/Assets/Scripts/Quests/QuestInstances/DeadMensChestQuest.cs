/*
 * Builds a sewer quest as a tree of steps. The first step offers a fight or a retreat. Winning the
 * fight grants experience and leads to a chest riddle, and each riddle answer is a leaf that ends
 * the adventure with its own rewards. Steps are created and linked through QuestStep builder
 * calls, and effects are attached by the BW calls on each step. Three answers share one text and
 * one set of effects copied from the first of them, while the fourth answer has a separate and
 * larger reward.
 */
using Assets.Scripts.Artifacts;
using Assets.Scripts.Notifications;
using Assets.Scripts.Tools;


namespace Assets.Scripts.Quests.QuestInstances {
    public class DeadMensChestQuest : Quest {
        public DeadMensChestQuest() : base() {
            Header = "Деньги не пахнут";
            Description =
                @"Вам приходит запрос от трудовой артели ""Фитцджеральд и сыновья"" на предмет изучения обстоятельств пропажи отряда рабочих, пропавшего при ремонте акведуков в Сангвине. Потребуются люди с крепкими нервами и отсутствием утонченного нюха.";
            //Шаг 1. Канализация или нет.
            FirstStep.Decision = "Канализация";
            FirstStep.Description = "Прибыв на место, герои уточняют подробною информацию о предполагаемом районе пропажи и спускаются под город. Провожатый от артели, вспомнив о своей клаустрофобии, спешно оставляет партию наедине со зловещей тьмой канализации и ещё более зловещим запахом.\nПоблуждав несколько часов, герои натыкаются на тело дварфа.Судя по его внешнему виду, вряд ли он споткнулся в темноте и расшиб себе голову. В конце концов, когда ты неудачно падаешь, это же не отрывает тебе ноги?\nПройдя по кровавому следу, то и дело натыкаясь на останки других рабочих, партия натыкается на полуобвалившийся участок стены, за которым в свете факелов видно какое-то помещение. К несчастью, рассмотреть его поподробнее не удается из за громадного крылатого силуэта, угрожающе надвинувшегося на группу из темноты.";
            // This is a fight at difficulty 36 with separate victory and defeat steps (oneResult
            // false). Both outcome steps are filled in below, after this fight step is already
            // linked under FirstStep.
            FightQuestStep fightDetected = FirstStep.AddFightQuestStep(36, false);
            fightDetected.Decision = "Защищаться!";
            fightDetected.VictoryQS.Description = "С ужасающим воем тварь падает на пол в конвульсиях и затихает под градом ударов. Порассуждав, какому идиоту пришло в голову установить магическую горгулью в чертовой канализации, герои наконец осматривают помещение. К их удивлению, помимо древних саркофагов, в одном из углов комнаты оказывается громадный каменный сундук, покрытый письменами, выбитыми на крышке и запертый на массивный металлический замок без скважины, но с несколькими кнопками.\nК счастью, приключенцы - в среднем очень грамотный народ, и некоторые из них даже умеют читать по слогам. Пускай это и какой-то древний диалект, но общий смысл удается понять.";
            // Winning the fight grants 15 XP on its own, before any riddle answer is chosen.
            fightDetected.VictoryQS.XpBW(15);
            // The riddle is the only follow-up of the victory step, so every won fight continues
            // into it.
            QuestStep tastyWordsQS = fightDetected.VictoryQS.AddQuestStep();
            tastyWordsQS.Decision = "Прочесть загадку";
            tastyWordsQS.Description =
                "\"В клетке только один одноногий пленник на стуле, в каждом из четырёх углов внизу сидит мышь, а в одном из верхних углов паук оплетает пойманную муху. Палач заходит в камеру.\nСколько всего ножек (считая лапки ножками) становится в камере?\"";
            // This is the shared text for the three answers that set off the chest.
            string chestDescription = "Мнения разошлись. И, как всегда в таком случае, героям пришлось начать цивилизованную дискуссию, пестрящую доводами, аргументами и попытками прийти к компромиссу.\nНаконец, взаимопонимание наладилось. Победно оглядев наконец-то согласившихся с его вариантом ответа, лежащих на полу в бессознательном состоянии других приключенцев, самый умный из них протянул дрожащие руки к механизму, выбирая вариант ответа.\nВнутри сундука что - то противно защелкало. Спустя мгновение, наследие древних умельцев взорвалось с оглушительным треском, сбив с ног последнего стоящего на ногах героя.\nУ проклятых древних было отвратительное чувство юмора.\nТак или иначе, запрос артели выполнен, время получить награду.";
            // The answers are sibling children of the riddle step, and their Decision strings are
            // the answer labels.
            QuestStep step31Answer = tastyWordsQS.AddQuestStep();
            step31Answer.Decision = "31";
            step31Answer.Description = chestDescription;
            step31Answer.DestroyAdventureBW();
            // This answer's effects are: the adventure ends, every hero loses 30 Hp, gold +10, XP
            // +30, reputation +1 and fame +1.
            step31Answer.HpBW(-30);
            step31Answer.GoldBW(10);
            step31Answer.XpBW(30);
            step31Answer.ReputationBW(1);
            step31Answer.FameBW(1);

            QuestStep step33Answer = tastyWordsQS.AddQuestStep();
            step33Answer.Decision = "33";
            step33Answer.Description = chestDescription;
            // This copies whatever step31Answer's Backwashes list holds at this point, so the 33
            // answer gets the same effect objects. An effect added to step31Answer after this line
            // would not reach it.
            step33Answer.Backwashes.AddRange(step31Answer.Backwashes);

            QuestStep step35Answer = tastyWordsQS.AddQuestStep();
            step35Answer.Decision = "35";
            step35Answer.Description = chestDescription;
            // This is the same copy for the 35 answer, and the effect objects are shared with
            // step31Answer rather than duplicated.
            step35Answer.Backwashes.AddRange(step31Answer.Backwashes);

            QuestStep step37Answer = tastyWordsQS.AddQuestStep();
            step37Answer.Decision = "37";
            // This is the only answer with its own text and its own effects.
            step37Answer.Description = "Мнения разошлись. И как всегда в таком случае, героям пришлось начать цивилизованную дискуссию, пестрящую доводами, аргументами и попытками прийти к компромиссу.\nНаконец, взаимопонимание наладилось. Победно оглядев наконец - то согласившихся с его вариантом ответа, лежащих на полу в бессознательном состоянии других приключенцев, самый умный из них протянул дрожащие руки к механизму, выбирая вариант ответа.\nСловно выждав драматическую паузу, древний механизм заскрипел, откидывая крышку сундука. В глазах героя - широко раскрытом правом и слегка заплывшем левом - отразился блеск древнего золота.\n\"Получилось, друзья! Мы богаты!\". Остальная группа радовалась молча.\nТак или иначе, запрос артели выполнен, время получить награду.Жаль конечно, что рабочие погибли за абсолютно пустой старый сундук, но тут уж ничего не попишешь.";
            step37Answer.DestroyAdventureBW();
            // Instead of a flat Hp loss, this answer scales each hero's current Hp up by 30
            // percent, so 25 Hp becomes (int)32.5 = 32.
            step37Answer.RestHpPercentBW(30);
            step37Answer.GoldBW(10);
            // The two gold effects on one step add 40 gold in total, against 10 for the other
            // three answers.
            step37Answer.GoldBW(30);
            step37Answer.XpBW(40);
            step37Answer.ReputationBW(1);
            step37Answer.FameBW(1);

            //Шаг 1.5. Провал боя с гаргуйлей.
            fightDetected.DefeatQS.Description = "Чертова тварь оказалась слишком сильна. С трудом вырвавшись из боя, группа бегом покидает негостеприимное место. К счастью, размеры противника не позволяют ему догнать приключенцев в узких тоннелях.";
            //Шаг 1.25. Игнор приключения.
            QuestStep ignoreAdv = FirstStep.AddQuestStep();
            // This retreat option is a child of FirstStep beside the fight. No effect is attached
            // to it, which matches its label saying the adventure is kept.
            ignoreAdv.Decision = "Бежать (приключение не будет потеряно)";
            ignoreAdv.Description = "Партия решает, что их ноги им пока еще пригодятся и успешно применяет их по назначению. Пусть пропажами людей занимается лучше городская стража.";
        }
    }
}
