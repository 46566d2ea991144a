/*
 * Builds the peasant-protest quest in the constructor as a small tree of QuestStep objects. The
 * opening step offers two choices: negotiate or use force. Negotiating leads to a RandomQuestStep
 * that settles between a good and a bad outcome by weight. Force goes straight to a single fixed
 * outcome. Every childless step ends its chain with DestroyAdventureBW, and the steps that still
 * have children don't.
 */
using UnityEngine;
using Assets.Scripts.Fight;
using Assets.Scripts.Artifacts;

namespace Assets.Scripts.Quests.QuestInstances {
	public class PeasantUprising : Quest {
		public PeasantUprising () {

			Header = "Проблемы с крестьянами";

			Description = "Крестьяне с окрестных хуторов регулярно собираются на площади у мэрии - требуют снизить налоги. " +
				"Эти шумные сборища сильно мешают как торговле преуспевающих лавочников поблизости, так и обычным горожанам. " +
				"При этом, стража сделать ничего не может - официально крестьяне законов не нарушают. Посыльный из купеческой гильдии просит вас разобраться с этой проблемой.";

			Price = 4;

			// FirstStep is assigned here and filled in first. Its two children are only attached
			// at the very end, so the order of those two Add calls is the order of
			// FirstStep.QuestSteps.
			FirstStep = new QuestStep ();
			FirstStep.Decision = "Проблемы с крестьянами";
			FirstStep.Description = "Прибыв на место, вы обнаруживаете несколько десятков крестьян, потрясающих кулаками перед мэрией. Пожилой служащий, стоящий на ступеньках здания, пытается перекричать толпу, но никто его не слушает. Крестьяне не вооружены.";
			FirstStep.IsFirst = true;

			// rndPeasants gets a Decision but no Description. It is only a branching point, and
			// its result comes from the weighted children added below rather than from further
			// choices.
			RandomQuestStep rndPeasants = new RandomQuestStep ();
			rndPeasants.Decision = "Вступить в переговоры";

			QuestStep talkDone = new QuestStep ();
			talkDone.Description = "Группа расталкивает крестьян, взбираясь на ступеньки мэрии, и оттуда начинает нелегкое дело убеждения простого люда в том, что их деньги - на самом деле вовсе не их.\n" +
				"Спустя несколько часов крестьяне, поворчав, начинают расходиться. Только их лидеры пытаются призвать остальных к действиям, но это не приносит результатов. Отчаявшись, они бросаются на приключенцев с кулаками - и терпят закономерное поражение. " +
				"Выслушав сбивчивые благодарности служащего и сдав агрессоров на руки страже, герои с чувством выполненного долга отправляются за наградой.";

			// Successful talk gives the same GoldBW 10 and XpBW 15 as the violent route. In
			// exchange it gets FameBW 2 and ReputationBW +1 instead of 1 and -1.
			talkDone.DestroyAdventureBW().GoldBW (10).XpBW (15).FameBW (2).ReputationBW (1);


			QuestStep talkFailed = new QuestStep ();
			talkFailed.Description = "Группа расталкивает крестьян, взбираясь на ступеньки мэрии, и оттуда начинает нелегкое дело убеждения простого люда в том, что их деньги - на самом деле вовсе не их.\n" +
				"Спустя несколько часов из толпы в приключенцев летит камень. Конечно, из крестьян получаются не лучшие пращники - поэтому камень попадает в голову старику-служащему. Группа обнажает оружие - но толпу уже не остановить, чернь, похватав камни и палки, кидается громить мэрию, окружающие лавки и всех встречных приключенцев.\n" +
				"Прорвав окружение, герои тактически отступают. Конечно, стража скоро будет на месте, но лучше покинуть этот негостеприимный город до её прибытия.";

			// Failed talk has no GoldBW at all. It is the only outcome here with HpBW, at -30.
			talkFailed.DestroyAdventureBW ().FameBW (1).ReputationBW (-1).XpBW (5).HpBW (-30);

			// The weights 60 and 40 add up to 100. These two steps are all that rndPeasants
			// chooses between, so changing one number shifts the balance between success and
			// failure.
			rndPeasants.AddQuestStepWithProbability (talkDone, 60);
			rndPeasants.AddQuestStepWithProbability (talkFailed, 40);


			QuestStep forceDecision = new QuestStep ();
			forceDecision.Decision = "\"Давайте не будем искать компромисс, а сразу решим дело насилием\"";
			forceDecision.Description = "Самый рослый и громкий крестьянин оседает на землю от удара увесистой дубинкой по голове. Толпа ошарашенно замолкает при виде падения их лидера. Почти не сопротивляясь, крестьяне бросаются врассыпную, когда приключенцы, обнажив оружие, начинают вершить правосудие.\n" +
				"Спустя дюжину минут все закончено.Обшарив тех, кто не успел убежать, герои отправляются за заслуженной наградой.";

			// The forced route skips the random roll entirely. It always gives the same gold and
			// XP as a good negotiation, paying for it with ReputationBW -1.
			forceDecision.DestroyAdventureBW ().GoldBW (10).XpBW (15).FameBW (1).ReputationBW (-1);

			FirstStep.QuestSteps.Add (rndPeasants);
			FirstStep.QuestSteps.Add (forceDecision);
		}
	}
}
