/*
 * Builds, once in the static constructor, the table from SkillEnum to SkillScheme whose per-level
 * values PlayerActor multiplies by each skill's level. Intellect has no Required skill, and every
 * other entry requires Intellect. Fields left unset stay zero and add nothing. No entry here sets
 * ArmorRegen or HitPointsRegen, so those stats gain nothing from skills. Items is published only
 * after every entry is added.
 */
using System.Collections.Generic;

public static class SkillDictionary
{
	public static Dictionary<SkillEnum, SkillScheme> Items;

	static SkillDictionary()
	{
		// Dictionary.Add throws on a repeated key, so each SkillEnum value may appear only once.
		var items = new Dictionary<SkillEnum, SkillScheme>();

		items.Add(SkillEnum.Intellect, new SkillScheme()
		{
			Name = "Касание разума",
			Levels = 5,
			HP = 50,
			Damage = 5,
			Description = "Нечто странное. Кроме голода и рефлексов ты чувствуешь себя. Самоосознание. Вспышка во тьме, от которой наступает боль понимания.",
		});

		// Damage only: at level 3 this adds 30 damage and no HP.
		items.Add(SkillEnum.Aggra, new SkillScheme()
		{
			Name = "Ярость стаи",
			Levels = 3,
			Damage = 10,
			Required = SkillEnum.Intellect,
			Description = "Твои сочленения крепнут. Рефлексы ускоряются. Визги раздавленных мертвых сородичей с новой силой приводят в движение древние первобытные инстинкты убийцы.",
		});

		// Armor only: at level 10 this adds 50 armor, and with no ArmorRegen the regeneration is
		// unchanged.
		items.Add(SkillEnum.Carapase, new SkillScheme()
		{
			Name = "Мульти-карапейс",
			Levels = 10,
			Armor = 5,
			Required = SkillEnum.Intellect,
			Description = "Скелет снаружи. Плоть внутри. Ты чувствуешь это. Слой за слоем наползает хитин. Твоё тело - бункер мести.",
		});

		items.Add(SkillEnum.Helicers, new SkillScheme()
		{
			Name = "Хелицериум",
			Levels = 2,
			HP = 50,
			Damage = 5,
			Required = SkillEnum.Intellect,
			Description = "Из микроскопических спор выделяется и концентрируется слюна. Множество автономных карпускул бродят в ней, служа чему-то, что даёт тебе сил. Эта слюна умнее многих твоих сородичей. Дай ей волю во благо колонии.",
		});

		items.Add(SkillEnum.Armor, new SkillScheme()
		{
			Name = "Гигатин",
			Levels = 2,
			HP = 50,
			Damage = 5,
			Required = SkillEnum.Intellect,
			Description = "Внутреняя молекулярная перестройка хитина делает его легче и прочнее. Неведомая и мрачная сила проникает, кажется, прямо под прочную кожу.",
		});

		items.Add(SkillEnum.Glands, new SkillScheme()
		{
			Name = "Адренолиновые гланды",
			Levels = 10,
			HP = 50,
			Damage = 5,
			Required = SkillEnum.Intellect,
			Description = "Мир замедляется. Движения становятся плавными.",
		});

		items.Add(SkillEnum.Rock, new SkillScheme()
		{
			Name = "Культ Камня",
			Levels = 5,
			HP = 50,
			Damage = 5,
			Required = SkillEnum.Intellect,
			Description = "Сотни лет в пещерах. В потьмах. В небытие. Каменные стены и сталактитовые потолки - идолы твоего племени.",
		});

		items.Add(SkillEnum.Rush, new SkillScheme()
		{
			Name = "Адауриновая система",
			Levels = 3,
			HP = 50,
			Damage = 5,
			Required = SkillEnum.Intellect,
			Description = "Прыжок. Удар. Разум тормозит рефлексы. Старый механизм дикости отторгает вредоносный и инородный фрагмент бытия. Под натиском внутренних и внешних обстоятельств твоя нервная система начинает мутировать, обретая новую форму и назначение.",
		});

		// Assigned last, so the public field never points at a half-filled table.
		Items = items;
	}
}
