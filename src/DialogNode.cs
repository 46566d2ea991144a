/*
 * Builds a static table of branching conversations once, in the static constructor, keyed by level
 * index 0, 1 and 2, each value a one-element array holding an entry node. A node is a block of
 * text plus an array of answers, and an answer either links to the next node or carries Exit =
 * true with no node. Answers on hub nodes also list the Heroes value they need. The three builder
 * methods must run in order, because the later ones link to the entries stored by the earlier
 * ones, so the levels share the same node objects. Within each method every node is created before
 * any answers are attached, which lets answers point forward and form loops.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public static class DialogManager
{
	/// <summary>
	/// Maps level index to its entry points. It is filled by the static constructor, and because
	/// the field is public and writable, callers can read or replace entries afterwards.
	/// </summary>
	public static Dictionary<int, DialogNode[]> Dialog;

	/// <summary>
	/// Runs once, on the first access to any DialogManager member, so the graphs exist before
	/// Dialog is first read.
	/// </summary>
	static DialogManager()
	{
		Dialog = new Dictionary<int, DialogNode[]>();

		// The order is required: CreateLvl2Node reads Dialog[0], and CreateLvl3Node reads
		// Dialog[0] and Dialog[1]. Reading a missing key throws KeyNotFoundException inside the
		// static constructor, which surfaces as a TypeInitializationException and leaves the class
		// unusable.
		CreateLvl1Node ();
		CreateLvl2Node ();
		CreateLvl3Node ();
	}

	/// <summary>
	/// Builds the level-0 graph from the entry REPLICA_NICE. A conversation can end through
	/// REPLICA_OLDMAN → REPLICA_WARS → REPLICA_FINALE8, or through REPLICA_DREAM → REPLICA_DEAD →
	/// REPLICA_BAD, and each of these ends in an Exit answer.
	/// </summary>
	private static void CreateLvl1Node()
	{
		// Verbatim @ strings keep their embedded line breaks, including the first one after the
		// opening quote, so this text begins and ends with a newline.
		DialogNode REPLICA_NICE = new DialogNode()
		{
			Text = @"
Последний укус оказался обжигающе приятен. По мере того, как жизнь уходила из тела, зажатого в хелицеры, по твоему телу, одна за одной, прокатывались теплые, успокаивающие и возбуждающие одновременно волны удовольствия. Ты чувствовал, как утоляя ту жажду, о которой и не подозревал, что-то в тебе необратимо менялось. Ты стал видеть больше, стал ощущать себя полнее, мир вокруг вдруг стал гораздо сложнее, чем представлялось раньше. В один миг, окружающие пещеры исчезли, и ты, следуя за зовущим тебя ощущением, провалился в какой-то новый, подобный экстатическому трансу, сон. 

Человек, так они зовутся, спал беспокойно, то испуганно вдыхая, то нервно переворачиваясь с бока на бок. Ты видел, как неприятные сны держат его как топь, из которой хотелось бы выбраться, но чем отчаянней пытаешься, тем крепче хватка. Это ничего, у тебя было время и ты привык ждать. Ты уже познал его так, как ни одному человеку не дано познать другого. 
Наконец, особенно сильный спазм выдернул спящего из оков грез, и он, резко сев, открыл свои огромные от страха глаза. Бесконечная черная пустота вокруг, которую человек судорожно пытался осмотреть, не давала ему покоя, пока он не встретился с тобой взглядом. Панику смыло с его лица и он, улыбнувшись от внезапного чувства избавления от тревог, облегченно сказал: 
'Слава Создателю, это был сон! Ох, я так рад тебя видеть!' 
"
		};

		DialogNode REPLICA_FLEEING = new DialogNode ()
		{
			Text = @"[Улыбка человека на секунду угасла, как будто то бы он на секунду в чем-то засомневался, но затем уверенность вновь вернулась к нему ] Ты шутишь? Отчего мне тебя бояться?"
		};

		DialogNode REPLICA_ME = new DialogNode ()
		{
			Text = @"Хах! Ты что, уже успел приложиться с утра пораньше? [Человек благодушно рассмеялся] Это же я - Тэлбот! Твой непутевый младший братишка!"
		};

		DialogNode REPLICA_DREAM = new DialogNode ()
		{
			Text = @"
О, ты не поверишь! Мне приснилось, будто я пошел в пещеру у Лансова мыса, ну, насобирать грибов, чтобы наконец утолить голод. Хоть чем-нибудь нормальным. А там на меня напал огромный паук! Да не просто паук, а размером, что твоя лошадь, Создателем клянусь! Вдарить ему не успел, как он повалил меня и как давай грызть своими челюстями! 
Я уж думал, что все, конец мне, а тут раз - и проснулся! Фух, представиться же. 
"
		};

		DialogNode REPLICA_OLDMAN = new DialogNode ()
		{
			Text = @"
[Тэлбот помрачнел] Ну как… А как по-другому? Мужиков в деревне, считай, и не осталось - всех лорд Гэрриот воевать увел, поля не всходят - не баб же, в конце концов, с собой тащить! А себя да Марту - кормить надо, вот я и пошел за этими чертовыми грибами. 
[На лице Тэлбота появилось сомнение] Кстати, а что ты здесь делаешь, лорд же и тебя забрал? Слухи ходили, что тебя убили под Микбургом.
"
		};

		DialogNode REPLICA_NICE_ANSWER = new DialogNode ()
		{
			Text = @"Ха, я так и знал, что моего старшего брата просто так не взять! Молодчина! [Тэлбот легко отбросил сомнения, и вновь вернул себе расположение духа]"
		};

		DialogNode REPLICA_MARTHA = new DialogNode ()
		{
			Text = @"Не, ну ты и правда уже успел надраться! Сначала брата своего узнать не можешь, а потом - уже жену свою не помнишь? Сам же наказал о ней заботиться! [Тэлбот вдруг смутился] Вот я и заботился…"
		};

		DialogNode REPLICA_WARS = new DialogNode ()
		{
			Text = @"Кому как не тебе знать! Это же ты ходил Фемилянам кровь пускать, чтобы впредь на земли наши не покушались. Мне-то что знать, простому убогому? "
		};

		DialogNode REPLICA_FINALE8 = new DialogNode ()
		{
			Text = @"
Да, пожалуй… 
[На Тэлбота как будто разом свалилась огромная усталость] 
Мне тоже пора, надо еще сходить сегодня в эту клятую пещеру. Ну, бывай! Заходи, как будет возможность
"
		};

		DialogNode REPLICA_DEAD = new DialogNode ()
		{
			Text = @"
Что?! Но?.. Как? [Тэлбота вновь охватил страх] 
Но это невозможно! Почему же мы тогда говорим? 
"
		};

		DialogNode REPLICA_BAD = new DialogNode ()
		{
			Text = @"
Меня больше нет. Я - это ты. [Все эмоции пропали с лица Тэлбота] Мы разговариваем только у тебя в голове. 
[Выдержав паузу, Тэлбот встал, и кивнув головой в знак полного согласия с произнесенным, начал уходить вдаль, в пустоту] 
"
		};

		DialogNode REPLICA_FINALE9 = new DialogNode ()
		{
			Text = @"Чтож, слава Создателю, что ты вернулся в такой подходящий момент! Этот паук убил бы меня, если не ты!"
		};

		DialogNode REPLICA_FINALE10 = new DialogNode ()
		{
			Text = @"
Что, уже? Ты разве не останешься? Но как же мне быть? Я не могу снова идти в пещеру, что же нам есть? Останься, прошу! 
[На Тэлбота как будто разом свалилась огромная усталость] 
Впрочем, ладно. Бывай.
"
		};

		// Answers are attached only after all nodes exist, because links point to nodes declared
		// later and form cycles: REPLICA_FLEEING and REPLICA_ME point at each other, and so do
		// REPLICA_OLDMAN and REPLICA_MARTHA.
		REPLICA_NICE.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Ты не боишься меня?", Node = REPLICA_FLEEING},
			new DialogAnswer{ Text = "Кто ты?", Node = REPLICA_ME },
			new DialogAnswer{ Text = "Дурно выглядишь. Что это был за сон?", Node = REPLICA_DREAM },
		};

		// The answer that led here is left out, while the other two opening questions stay
		// available. REPLICA_ME below follows the same pattern.
		REPLICA_FLEEING.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Кто ты?", Node = REPLICA_ME },
			new DialogAnswer{ Text = "Дурно выглядишь. Что это был за сон?", Node = REPLICA_DREAM },
		};

		REPLICA_ME.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Ты не боишься меня?", Node = REPLICA_FLEEING },
			new DialogAnswer{ Text = "Дурно выглядишь. Что это был за сон?", Node = REPLICA_DREAM },
		};

		// Two ways on from the dream node: one leads to REPLICA_OLDMAN, and the other leads to
		// REPLICA_DEAD, where the conversation either ends or rejoins REPLICA_OLDMAN.
		REPLICA_DREAM.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Почему ты пошел в пещеру один? ", Node = REPLICA_OLDMAN },
			new DialogAnswer{ Text = "Это был не сон, Тэлбот. На тебя правда напал паук.", Node = REPLICA_DEAD }
		};

		// Only the REPLICA_WARS answer moves toward an ending. REPLICA_NICE_ANSWER and
		// REPLICA_MARTHA both lead back here, REPLICA_NICE_ANSWER by way of REPLICA_MARTHA.
		REPLICA_OLDMAN.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Это ложь, Тэлбот. Я жив.", Node = REPLICA_NICE_ANSWER},
			new DialogAnswer{ Text = "Кто такая Марта?", Node = REPLICA_MARTHA },
			new DialogAnswer{ Text = "С кем воюет лорд Гэрриот?", Node = REPLICA_WARS },
		};

		REPLICA_NICE_ANSWER.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Кто такая Марта?", Node = REPLICA_MARTHA }
		};
		REPLICA_MARTHA.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Почему ты пошел в пещеру один? ", Node = REPLICA_OLDMAN }
		};
		REPLICA_WARS.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Ты прав. Я думаю, мне пора.", Node = REPLICA_FINALE8 }
		};
		// An Exit answer sets Exit = true and leaves Node at its default of null. Exit is the only
		// field that tells it apart from a link.
		REPLICA_FINALE8.Answers = new DialogAnswer[]{
			new DialogAnswer{
				Text = "Конец",
				Exit = true
			}
		};

		// The first answer ends the conversation through REPLICA_BAD. The second passes through
		// REPLICA_FINALE9, whose single answer returns to REPLICA_OLDMAN.
		REPLICA_DEAD.Answers = new DialogAnswer[]{
			new DialogAnswer{ 
				Text = "Я убил тебя и высосал твою душу. Тебя больше нет. Этот разговор происходит только у меня в голове.", 
				Node = REPLICA_BAD
			},
			new DialogAnswer{ Text = "Я спас тебя и вынес из пещеры.", Node = REPLICA_FINALE9},
		};

		REPLICA_BAD.Answers = new DialogAnswer[]{new DialogAnswer{
				Text = "Конец",
				Exit = true
			}};

		REPLICA_FINALE9.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Почему ты пошел в пещеру один?", Node = REPLICA_OLDMAN }
		};

		REPLICA_FINALE10.Answers = new DialogAnswer[]{new DialogAnswer{
				Text = "Конец",
				Exit = true
			}};

		// Only the entry node is stored; the rest of the graph is reached by following Answers
		// links from it. The later builders read this entry back with First().
		Dialog [0] = new DialogNode[] { REPLICA_NICE };
	}

	/// <summary>
	/// Builds level 1 as a hub, ROOT, with two answers. One leads to the level-0 entry and needs
	/// Heroes.Talbot. The other leads to this level's own conversation starting at REPLICA_NICE and
	/// needs Heroes.Morion.
	/// </summary>
	private static void CreateLvl2Node()
	{
		DialogNode ROOT = new DialogNode ()
		{
			Text = "Сознания множества существ бьются в твоем разуме. Их воспоминания давят друг друга, рвутся наружу."
		};

		DialogNode REPLICA_NICE = new DialogNode ()
		{
			Text = @"
Рыцарь, звеня шпорами по несуществующему полу, стремительно и уверенно вышел из темноты. Роскошный, вышитый из лучшей Амерьенской шерсти плащ свободно развевался в такт его шагов, его парчовый с золотом жилет был скроен по фигуре очень умелым мастером, а шпоры крепились на модных сейчас кавалерийских сапогах из нежнейшей телячьей кожи. Даже здесь, посреди бесконечной черной пустоты, рыцарь выглядел эффектно, и сам рыцарь прекрасно об этом знал - ведь он вложил в это множество сил и средств. 

Не останавливаясь, он возмущенно поднял в воздух руку, сжимающую небольшой свиток и выпалил: 'Неужели это - лучшее, на что вы способны? Да этой бумажкой стыдно даже чернильные пятна со стола подтирать! Мне рекомендовали вас как способного трубадура, в Академии, говорят, учились! Вас в Академии учили только лубки для свинопасов рисовать? Или вкусы столицы настолько пали, что в салоны сейчас принято приглашать пройдох? 
Я доверил вам ответственную и недешёвую, должен заметить, работу - балладу, с великолепным исходным материалом - Жизнь и Приключения Сэра Мориона д'Эвре! Я все рассказал вам о себе, а вы умудрились все испортить своей банальностью и переврать половину историй!' 
Рыцарь наконец остановился, и, не опуская свиток, испытывающее уставился тебе в глаза.
"
		};

		DialogNode REPLICA_CHEEKY = new DialogNode ()
		{
			Text = @"Да как ты смеешь! [Сэр Марион вмиг покраснел как помидор, и на его лице заплясали вздувшиеся от ярости вены] Щенок крестьянский! Либо ты немедля будешь молить о прощении, либо я отрежу твой гнилой язык и скормлю его собакам, а самого тебя изрублю в труху!"
		};

		DialogNode REPLICA_FIX = new DialogNode ()
		{
			Text = @"
Ах, можем? И почему я должен вам верить, что вы и в этот раз все не испортите? С этого момента, я лично буду контролировать каждую строфу баллады! И начать нам стоит с того, чтобы переписать куплеты о романе с Фионой, графиней Битби и о сражении у Крак де Крюк. [Сэр Морион по-прежнему выглядит взбешенным, но по его глазам видно, что он получил именно тот ответ, который ждал ]
"
		};

		DialogNode REPLICA_MISTERION = new DialogNode ()
		{
			Text = @"О, будь уверен, я уже понял, что ты не трубадур! Ты мошенник, и знай, что я всем дам знать, что ты обманываешь честных джентльменов. Как славно, что ты признался! Тебя более не примут ни в одном собрании достойных людей, слышишь? Верни мне мои деньги, и если я услышу, будто ты расскажешь кому-либо о том, о чем мы говорили - тебе непоздоровиться!"
		};

		DialogNode REPLICA_FIONA = new DialogNode ()
		{
			Text = @"
Графине Битби! [Сэр Морион слегка оглянувшись перешел на полушепот] Вы должны понять, это деликатная тема, и я рассчитываю, что она не выйдет за пределы этой комнаты. Видите ли, вы наверняка слышали вздор, будто я ухаживаю за ней только из-за денег их семейства, но будьте уверены, мои чувства чисты. И я хочу, чтобы после публикации баллады ни у кого не было в этом сомнений. Распишите все покрасивей, как вы, я надеюсь, умеете. Пусть это будут невинные свидания у реки ночью, и посвящения моих побед ее имени. Пусть это будет так романтично, как возможно.
"
		};

		DialogNode REPLICA_CDC = new DialogNode ()
		{
			Text = @"
О, Крак де Крюк, до чего славная битва! Я хотел бы, чтобы вы больше внимания уделили ей в балладе, она прекрасна. Ну сами посудите: это был отличный летний день, когда Его Величество наконец подоспел на помощь гарнизону Крак де Крюк. А дела у тех шли прескверно, ведь они уже съели всех своих лошадей и начали варить ремни. Поговаривают даже, будто они начали уже есть трупы! Представляете? 
Но я отвлекся. Итак, фемильиане заняли холмы и нам пришлось бы атаковать вверх, что сильно осложнило бы нам задачу, и тогда Его Величество на совете, вместе с маршалом Косгровом придумали великолепный план - нужно было заставить фемильиан самим нас атаковать! Мы посылали в атаку ополченцев и городские дружины одну за одной, и когда те закономерно дрогнули и начали бежать, король приказал трубить отступление - фальшивое, разумеется. Противник поддался на уловку, и начал преследование, и в этот момент во фланг ударила вся наша кавлерия! Мы рассеяли жалких фемилиян и взяли хорошие призы, мне даже удалось взять штандарт одного из полков… Об этом, я думаю, в балладе нужно написать
отдельно. 
Жаль, что этот идиот Гэрриот со своей чернью перечеркнул все бегством из Микбурга!
"
		};

		DialogNode REPLICA_FINALE11 = new DialogNode ()
		{
			Text = @"Вот и прекрасно! Я надеюсь, мы поняли друг друга на этот раз. Пришлите мне черновую версию, но не публикуйте. Я задумал одну жемчужину для нашего произведения: я собираюсь убить Бестию из Ланстона! Говорят, там завелась гигантская арахна, которая беспокоит местных батраков. Уверен, это бред, но этот бред прекрасно ляжет на нашу историю. А сейчас, простите, но мне пора готовится к походу."
		};

		DialogNode REPLICA_FINALE12 = new DialogNode ()
		{
			Text = @"Твои слова смываются только кровью, но так и быть я прощу тебя. Но за это ты доделаешь балладу бесплатно, понял?"
		};

		DialogNode REPLICA_FINALE13 = new DialogNode ()
		{
			Text = @"Что?.. Я?.. [Сэр Марион показался крайне удивлённым, но подобно волнам на воде, его лицо скоро приняло вид без эмоциональной куклы] Да, я мертв. Бестия убила меня. Меня больше нет. [Подождав секунду, как бы обдумывая эту мысль, сэр Марион, спокойно развернулся и пошел назад, в темноту]"
		};

		DialogNode REPLICA_FINALE14 = new DialogNode ()
		{
			Text = @"Возвращай немедля! И будь уверен, я пересчитаю, чтобы там было все, до последнего талера!"
		};

		// REPLICA_FIX opens a question hub. REPLICA_CHEEKY can end through REPLICA_FINALE13 or
		// return to REPLICA_FIX through REPLICA_FINALE12. Both REPLICA_MISTERION answers end the
		// conversation.
		REPLICA_NICE.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Мы можем все исправить. О каких историях идет речь? ", Node = REPLICA_FIX},
			new DialogAnswer{ Text = "Мне кажется, вы приняли свое невежество за художественный вкус. Баллада хороша и правдива как есть.", Node = REPLICA_CHEEKY},
			new DialogAnswer{ Text = "Вы ошиблись. Я не трубадур." ,  Node = REPLICA_MISTERION}
		};

		// REPLICA_FIX, REPLICA_FIONA and REPLICA_CDC carry the same three answers in separate
		// arrays. The two questions can therefore be asked any number of times, in any order,
		// until the third answer reaches REPLICA_FINALE11. Editing one list does not change the
		// others.
		REPLICA_FIX.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Напомните мне, что стоит поправить в куплете о Фионе Битби?", Node = REPLICA_FIONA },
			new DialogAnswer{ Text = "Что на ваш взгляд не так в куплете о битвы у Крак де Крюк?", Node = REPLICA_CDC },
			new DialogAnswer{ Text = "Я понял, что не устраивает вас в балладе, и постараюсь исправить все в кратчайшие сроки", Node = REPLICA_FINALE11 }
		};

		REPLICA_CHEEKY.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Простите, сир, не убивайте меня. Я забылся и сказал глупость.", Node = REPLICA_FINALE12 },
			new DialogAnswer{ Text = "Ты уже пробовал и у тебя ничего не вышло. Ты мертв, забыл? ", Node = REPLICA_FINALE13 }
		};

		// REPLICA_FINALE14 and REPLICA_FINALE13 each hold a single Exit answer. REPLICA_FINALE13
		// is also the target of REPLICA_CHEEKY's second answer.
		REPLICA_MISTERION.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Конечно, я все верну. Простите, что побеспокоил вас.", Node = REPLICA_FINALE14 },
			new DialogAnswer{ Text = "Ты не понял. Я не трубадур, я - тот, кто убил тебя в пещере. Ты мертв, а твоя душа принадлежит мне. А теперь - исчезни.", Node = REPLICA_FINALE13 }
		};

		REPLICA_FIONA.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Напомните мне, что стоит поправить в куплете о Фионе Битби?", Node = REPLICA_FIONA },
			new DialogAnswer{ Text = "Что на ваш взгляд не так в куплете о битвы у Крак де Крюк?", Node = REPLICA_CDC },
			new DialogAnswer{ Text = "Я понял, что не устраивает вас в балладе, и постараюсь исправить все в кратчайшие сроки", Node = REPLICA_FINALE11 }
		};

		REPLICA_CDC.Answers = new DialogAnswer[]{
			new DialogAnswer{ Text = "Напомните мне, что стоит поправить в куплете о Фионе Битби?", Node = REPLICA_FIONA },
			new DialogAnswer{ Text = "Что на ваш взгляд не так в куплете о битвы у Крак де Крюк?", Node = REPLICA_CDC },
			new DialogAnswer{ Text = "Я понял, что не устраивает вас в балладе, и постараюсь исправить все в кратчайшие сроки", Node = REPLICA_FINALE11 }
		};

		REPLICA_FINALE11.Answers = new DialogAnswer[]{new DialogAnswer{
				Text = "Конец",
				Exit = true
			}};

		// Unlike the other finales in this method, this one has no Exit answer; its only answer
		// returns to the REPLICA_FIX hub.
		REPLICA_FINALE12.Answers = new DialogAnswer[]{new DialogAnswer{
				Text = "Я согласен. Я думаю, мы можем все исправить.",
				Node = REPLICA_FIX
			}};

		REPLICA_FINALE13.Answers = new DialogAnswer[]{new DialogAnswer{
				Text = "Конец",
				Exit = true
			}};

		REPLICA_FINALE14.Answers = new DialogAnswer[]{new DialogAnswer{
				Text = "Конец",
				Exit = true
			}};

		// The Talbot option links to the stored level-0 entry object itself, so choosing it
		// continues through the same nodes as level 0. First() comes from System.Linq and needs
		// Dialog[0] to exist and be non-empty, which CreateLvl1Node ensures.
		ROOT.Answers = new DialogAnswer[] {
			new DialogAnswer {
				// RequieredHeroes tags this option with one Heroes value. This class only stores
				// the tag and does nothing else with it.
				Text = "Пахнет потом. Дать волю этим воспоминаниям.",
				RequieredHeroes = new Heroes[]{ Heroes.Talbot},
				Node = Dialog[0].First()
			},
			new DialogAnswer {
				Text = "Сосредоточиться на желтой фигуре.",
				RequieredHeroes = new Heroes[]{ Heroes.Morion},
				Node = REPLICA_NICE
			},
		};

		// Stored under key 1, which CreateLvl3Node reads back.
		Dialog [1] = new DialogNode[] { ROOT };
	}

	/// <summary>
	/// Builds level 2. Its own conversation, entered at ROOT, is not stored directly: it is
	/// attached as the third option of a new hub, ROOT2, which also offers the two earlier entries
	/// again.
	/// </summary>
	private static void CreateLvl3Node()
	{
		// This ROOT is the entry of this level's conversation and is reached only through ROOT2.
		DialogNode ROOT = new DialogNode ()
		{
			Text = @"
Казалось, он наслаждается моментом. Сложив руки за спиной, и гордо выпрямившись, он медленно и внимательно осматривался. Это был человек, но что-то казалось в нем неправильным. Он был не таким, как остальные. Затем, он остановил свой взгляд на тебе, и в его непроницаемо спокойном взгляде зажегся огонек любопытства. 
'А, вот и ты. Я все ждал, когда же я встречу тебя.' 
"
		};

		DialogNode REPLICA_NICE = new DialogNode ()
		{
			Text = @"
Здесь особенно нечем развлечь себя, пусть и, должен признать, я оказался в достаточно интересном положении. 
В любом случае, не скучнее, чем советах Капитула. 
Тебе, я полагаю, в пещере скучать не приходится? Полно новых лиц, античная архитектура.. 
[Человек говорил спокойно, и размеренно, словно взвешивая каждое произнесенное слово]
"
		};

		DialogNode REPLICA_FINALE18 = new DialogNode ()
		{
			Text = "Потому что разговоры с тобой - это единственная цель, моего существования, с тех пор, как ты поглотил меня. Хотя должен, признать, мне эти разговоры интересны не в меньшей степени, чем тебе."
		};

		DialogNode REPLICA_FINALE19 = new DialogNode ()
		{
			Text = "По разным причинам, я полагаю. Кто-то приходит за славой, кто-то в поисках сокровищ, у кого-то нет выбора, а кто-то приходит для того, чтобы просто убить тебя. Вопрос в том, почему ты здесь остаешься?"
		};

		DialogNode REPLICA_GSWW = new DialogNode ()
		{
			Text = @"
Ты просто еще не научился видеть важного. Твоя пещера - вовсе не пещера. Вся твоя пещера - это руины древнего заклинательного комплекса. Экспедиция Капитула открыла их еще перед войной, но потом стало затруднительно продолжать раскопки. Ввиду войны, разумеется. 
Сложно сказать, что можно здесь найти, но даже беглого взгляда по пути к тебе мне хватило, чтобы понять, что потенциал огромен. Чего стоишь хотя бы ты! 
[Человек кажется восхищенным]
"
		};

		DialogNode REPLICA_NOT_LEAVING = new DialogNode ()
		{
			Text = @"
Люди полагают, что в этом отношении тебе нельзя доверять, и, должен заметить, они абсолютно правы. Как ты будешь утолять свой голод, когда желающие заглянуть в твою пещеру кончатся? 
Впрочем, не важно. Важно то, что на тебя самого скоро откроют охоту, и нам надо выбираться из этих руин.
"
		};

		DialogNode REPLICA_FINALE20 = new DialogNode ()
		{
			Text = "Я полагаю, это твои охранные инстинкты. Подумай, подумай, какие горизонты могут перед тобой открыться за пределами этих руин!"
		};

		DialogNode REPLICA_ME = new DialogNode ()
		{
			Text = @"Еще какой. Видишь ли, мало того, что арахнии твоего вида вымерли столетия назад, и того, что ты, вероятно, специально был выращен как страж древних секретов. В процессе многовековой спячки и воздействия неизвестных магических сил, ты развился дальше, и получил поистине уникальные способности! Возьми хотя бы это место - похоже это какой-то особенный способ обработки полученного опыта выпитых людей. Можно образно сказать, что это - желудок для душ."
		};

		DialogNode REPLICA_FUTURE = new DialogNode ()
		{
			Text = @"Уже слюнки потекли? Я бы на твоем месте так не радовался. Когда война закончится, этим местом займутся всерьез, и тогда, будь уверен, твоя песенка будет спета. Скорее всего, тебя захватят живьем, и посадят в клетку, где-нибудь в подземельях Гилхорнской башни, и буду экспериментировать над тобой, пока им не надоест."
		};

		DialogNode REPLICA_FINALE22 = new DialogNode ()
		{
			Text = "Ценю твою уверенность, но полагаю, что ты пока слабо представляешь себе угрозу. Их много, у них много ресурсов, они умны и имеют достаточно времени и мотивации, чтобы довершить дело."
		};

		DialogNode REPLICA_FINALE23 = new DialogNode ()
		{
			Text = @"
Это очевидно - нужно выбраться отсюда, а затем двигаться в менее обитаемые места. Либо долину Флесс, либо Тантетонские леса. Там можно обустроиться и обдумать следующий наш шаг. 
Но для начала - ты должен выбраться. Найди кого-нибудь, кто читал отчеты об результатах первой экспедиции - там упоминался тайный проход за пределы пещер. 
[Человек уже собирался уходить, как вдруг остановился, и секунду поразмыслив, добавил] 
Ты можешь звать меня Анцель, если тебе это впредь понадобиться.
"
		};

		DialogNode REPLICA_FINALE24 = new DialogNode ()
		{
			Text = @"
Да, а это нетипичная черта для твоих жертв? Интересно. 
Впрочем, не важно. Важно то, что нам нужно выбираться из этих руин. 
"
		};

		// The graph has no loops. Every path passes through REPLICA_GSWW and REPLICA_FUTURE and
		// ends at REPLICA_FINALE23. Despite their names, REPLICA_FINALE18, 19, 20, 22 and 24 all
		// lead onward, and REPLICA_FINALE23 holds the only Exit answer here.
		ROOT.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Надеюсь, ты не успел заскучать?", Node = REPLICA_NICE },
			new DialogAnswer{ Text = "Почему ты ждал меня?", Node = REPLICA_FINALE18 }
		};

		REPLICA_NICE.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Да, в последнее время гости зачастили. Почему они приходят ко мне?", Node = REPLICA_FINALE19 },
			new DialogAnswer{ Text = "Здесь нет никакой античной архитектуры - это просто пещера", Node = REPLICA_GSWW }
		};

		REPLICA_FINALE18.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Ты осознаешь, что... мертв?", Node = REPLICA_FINALE24 }
		};

		REPLICA_FINALE19.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Я не видел здесь никаких сокровищ, откуда им здесь взяться? ", Node = REPLICA_GSWW },
			new DialogAnswer{ Text = "Зачем кому-то меня убивать? Я не угрожаю никому, кроме тех, кто вторгается в мою пещеру.", Node = REPLICA_NOT_LEAVING },
			new DialogAnswer{ Text = "Я не вижу смысла отсюда уходить.", Node = REPLICA_FINALE20 }
		};

		REPLICA_GSWW.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Я представляю интерес?", Node = REPLICA_ME },
			new DialogAnswer{ Text = "То есть, когда кончится война, сюда придут еще множество людей?", Node = REPLICA_FUTURE },
		};

		REPLICA_NOT_LEAVING.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Руины? Где здесь руины?", Node = REPLICA_GSWW },
		};

		REPLICA_FINALE20.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Руины? Где здесь руины?", Node = REPLICA_GSWW },
		};

		REPLICA_ME.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "То есть, когда кончится война, сюда придут еще множество людей?", Node = REPLICA_FUTURE },
		};

		REPLICA_FUTURE.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Пусть попробуют, многие уже пытались.", Node = REPLICA_FINALE22 },
			new DialogAnswer{ Text = "И что ты предлагаешь?", Node = REPLICA_FINALE23 },
		};

		REPLICA_FINALE22.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "И что ты предлагаешь?", Node = REPLICA_FINALE23 },
		};

		REPLICA_FINALE23.Answers = new DialogAnswer[] {
			new DialogAnswer{ 
				Text = "Конец",
				Exit = true
			}
		};
				
		REPLICA_FINALE24.Answers = new DialogAnswer[] {
			new DialogAnswer{ Text = "Руины? Где здесь руины?", Node = REPLICA_GSWW },
		};

		// ROOT2 has the same text as the level-1 hub, but it is a separate node with its own
		// answer list.
		DialogNode ROOT2 = new DialogNode ()
		{
			Text = "Сознания множества существ бьются в твоем разуме. Их воспоминания давят друг друга, рвутся наружу."
		};

		// The Talbot option reaches the level-0 entry. The Morion option uses Dialog[1].First(),
		// which is the level-1 hub ROOT, so choosing it shows that hub's text and its two answers.
		// The Heroes.Ancel option enters this level's conversation.
		ROOT2.Answers = new DialogAnswer[] {
			new DialogAnswer {
				Text = "Пахнет потом. Дать волю этим воспоминаниям.",
				RequieredHeroes = new Heroes[]{ Heroes.Talbot},
				Node = Dialog[0].First()
			},
			new DialogAnswer {
				Text = "Сосредоточиться на желтой фигуре.",
				RequieredHeroes = new Heroes[]{ Heroes.Morion},
				Node = Dialog[1].First()
			},
			new DialogAnswer {
				Text = "Угроза из глубин разума.",
				RequieredHeroes = new Heroes[]{ Heroes.Ancel},
				Node = ROOT
			},
		};

		// Key 2 holds the three-way hub. Within this class, the level-2 conversation is reachable
		// only through the hub's third answer.
		Dialog [2] = new DialogNode[] { ROOT2 };
	}
}

/// <summary>
/// One step of a conversation: the text to show and the answers that follow it. DialogManager sets
/// only Text and Answers, so for every node built there the other fields keep their defaults: null,
/// false and an all-zero Color.
/// </summary>
public class DialogNode
{
	public string Text;
	public DialogAnswer[] Answers;
	public string Author;
	public Color LabelColor;
	public bool StageFirstTime;
	public Heroes[] RequieredHeroes;
}

/// <summary>
/// One selectable reply. DialogManager sets Text and either Node (the next step) or Exit = true,
/// plus RequieredHeroes on hub answers. Command and Triggers stay false and null for every answer
/// built there.
/// </summary>
public class DialogAnswer
{
	public string Text;
	public DialogNode Node;
	public bool Exit;
	public bool Command;
	public Heroes[] RequieredHeroes;
	public string[] Triggers;
}
