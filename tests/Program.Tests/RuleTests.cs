/*
 * These tests pin the game's rules without a scene: fights, damage sharing, XP and levels,
 * inventories, artifact choice, quest steps, their effects, and hits between actors. Rolls feeds
 * fixed dice to FightSystem through reflection, so fight results are exact. Make, NewParty and
 * Ring build heroes, parties and Str artifacts. The tests reach the scene-free rule methods
 * directly. Only ResolveHitKillingACpuActorGivesExpAndDestroysIt loads an empty scene, so that a
 * frame can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Fight;
using Assets.Scripts.Heroes;
using Assets.Scripts.Quests;
using Assets.Scripts.Quests.Backwashes;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	/// <summary>The rules that need no scene: fights, heroes, artifacts, parties, quest steps, effects, hits.</summary>
	public class RuleTests
	{
		/// <summary>Stands in for a fight's dice: hands out the given rolls in order.</summary>
		sealed class Rolls : System.Random
		{
			readonly Queue<int> values;
			public Rolls(int[] values) { this.values = new Queue<int>(values); }
			/// <summary>
			/// Only Next(int) is overridden. Each call takes the next given value and fails the
			/// test if it lies outside 0..maxValue-1. Running out of values makes Dequeue throw.
			/// </summary>
			public override int Next(int maxValue)
			{
				var v = values.Dequeue();
				Assert.InRange(v, 0, maxValue - 1);
				return v;
			}
		}

		static bool Fight(List<Hero> heroes, int dc, params int[] rolls)
		{
			var fight = new FightSystem(heroes, dc);
			// The private "_random" field is replaced by reflection. If the field is renamed,
			// GetField returns null and every fight test fails here.
			typeof(FightSystem).GetField("_random", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(fight, new Rolls(rolls));
			return fight.Fight();
		}

		static Hero Make(string cls, int hp = 0)
		{
			Hero hero;
			switch (cls)
			{
				case "Warriror": hero = new Warriror("w"); break;
				case "Rogue": hero = new Rogue("r"); break;
				case "Wizard": hero = new Wizard("z"); break;
				case "Priest": hero = new Priest("p"); break;
				default: hero = new Hero("h"); break;
			}
			// An hp of 0 means "keep the class default", so Make cannot build a hero with 0 HP.
			if (hp != 0) hero.Hp = hp;
			return hero;
		}

		static Party NewParty(params Hero[] heroes)
		{
			// Party is a component, so it needs a GameObject. The heroes are appended to its
			// Heroes list.
			var party = new GameObject("party").AddComponent<Party>();
			party.Heroes.AddRange(heroes);
			return party;
		}

		static Artifact Ring(int str, ArtifactEnum slot = ArtifactEnum.Ring1) { return ArtifactFactory.CreateChangeStr(slot, str); }

		// Four plain heroes (attack 2 each, 10 max hp, a hit of 0.5 of the damage); the power roll is given.
		[Theory]
		[InlineData(4, 0, true, new[] { 5, 6, 8, 4 })]   // R 0.5: 10 damage, the two healthiest take 5 each
		[InlineData(8, 0, false, new[] { 0, 6, 8, -1 })] // power equal to the DC loses: 20 damage
		[InlineData(8, 4, true, new[] { 4, 6, 2, 3 })]   // the roll adds to power: 13.3 damage, the last hit overshoots
		public void FightWinsWhenPowerBeatsDcAndHitsTheHealthiestFirst(int dc, int roll, bool victory, int[] hps)
		{
			// For the first row the roll is 0 and power beats DC 4. The 10 damage goes to the two
			// healthiest heroes (10 and 9) at 5 each, leaving 5 and 4.
			var heroes = new List<Hero> { Make("", 10), Make("", 6), Make("", 8), Make("", 9) };
			Assert.Equal(victory, Fight(heroes, dc, roll));
			Assert.Equal(hps, heroes.Select(h => h.Hp));
		}

		// Two priests, power 16 against DC 2: 12.5 damage before healing (level x roll per priest).
		[Theory]
		[InlineData(1, 5, 9, 9, true)]
		[InlineData(1, 5, 4, 3, false)]
		[InlineData(2, 3, 4, 3, true)]
		public void PriestsHealingCancelsTheDamageItCovers(int level, int powerRoll, int heal1, int heal2, bool spared)
		{
			var priests = new List<Hero> { Make("Priest"), Make("Priest") };
			// 10 XP raises a priest to level 2, as the AddXp rows show.
			if (level == 2) priests.ForEach(p => p.AddXP(10));
			// At level 1 the heal rolls 9 + 9 make 18, covering the 12.5 damage. Rolls of 4 + 3
			// make only 7. At level 2 the same 4 + 3 count double, making 14.
			Assert.True(Fight(priests, 2, powerRoll, heal1, heal2));
			Assert.All(priests, p => Assert.Equal(spared, p.Hp == 100));
		}

		[Fact]
		public void ALostFightStaysLostWhenHealingCoversTheDamage()
		{
			var priest = Make("Priest");
			priest.AddXP(150); // level 6: power 10.5 against DC 11, 52.4 damage, 54 healed
			// The power roll is 0 and the heal roll 9, so 9 x level 6 = 54 heals the 52.4 damage.
			// The HP stays 100, yet the fight is still lost.
			Assert.False(Fight(new List<Hero> { priest }, 11, 0, 9));
			Assert.Equal(100, priest.Hp);
		}

		[Fact]
		public void DamageDistributorTakesSharesOfTheOriginalDamageUntilSpent()
		{
			var heroes = new[] { Make(""), Make("Warriror"), Make("Rogue"), Make("Wizard"), Make("") };
			// Each hero takes a share of the original 100, not of what is left: a plain hero half
			// (10 - 50 = -40), a class hero 20..39. After three or four heroes the 100 is spent,
			// so the fifth keeps its 10.
			var distributor = new DamageDistributor(100);
			foreach (var hero in heroes) distributor.Damage(hero);
			Assert.Equal(-40, heroes[0].Hp);             // plain hero: half
			Assert.InRange(heroes[1].Hp, 150 - 39, 150 - 20); // classes: 20..39 of the 100, not of the 50 left
			Assert.InRange(heroes[2].Hp, 100 - 39, 100 - 20);
			Assert.Equal(10, heroes[4].Hp);              // the pool is spent by then
		}

		[Theory]
		[InlineData(new[] { 9 }, 1, 9, 10)]
		[InlineData(new[] { 10 }, 2, 0, 20)]
		[InlineData(new[] { 25 }, 2, 15, 20)]
		[InlineData(new[] { 60 }, 4, 0, 40)]
		[InlineData(new[] { 5, 7 }, 2, 2, 20)]
		public void AddXpCarriesOverLevels(int[] gains, int level, int xp, int next)
		{
			var hero = Make("Rogue");
			foreach (var g in gains) hero.AddXP(g);
			Assert.Equal(level, hero.Level);
			Assert.Equal(xp + "/" + next, hero.GetProgressXp());
		}

		[Fact]
		public void HpIsClampedToMaxHpAndDeadAtZeroOrBelow()
		{
			var warrior = Make("Warriror");
			// Setting HP above the maximum clamps it to 150. Values at or below 0 are kept as they
			// are and count as dead.
			warrior.Hp = 200;
			Assert.Equal("150/150", warrior.GetHpState());
			foreach (var (hp, dead) in new[] { (1, false), (0, true), (-5, true) })
			{
				warrior.Hp = hp;
				Assert.Equal(hp, warrior.Hp);
				Assert.Equal(dead, warrior.Dead);
			}
			Assert.True(Hero.GenerateEnemy(3).Dead); // never given hp
			// A generated enemy of level 3 attacks for 6.
			Assert.Equal(6, Hero.GenerateEnemy(3).GetAttack());
		}

		[Fact]
		public void InventoryAddsStrBonusesAndReplacesBySlot()
		{
			var warrior = Make("Warriror");
			Assert.Equal(string.Empty, warrior.Inventory.GetDescription());
			var one = Ring(1);
			Assert.Null(warrior.WearArtifact(one));
			warrior.WearArtifact(Ring(2, ArtifactEnum.Ring2));
			// Base Str 5 plus the rings' 1 + 2 makes 8. Wearing into a taken slot returns the old
			// artifact.
			Assert.Equal(8, warrior.Str);
			Assert.Same(one, warrior.WearArtifact(Ring(3)));
			Assert.Equal(10, warrior.Str);
			Assert.Equal(2, warrior.Inventory.GetArtifacts().Count);
			// The Ring1 artifact is described before the Ring2 one.
			Assert.Equal("Кольцо силы\n\tСила +3\n\tЦена: 9\nКольцо силы\n\tСила +2\n\tЦена: 4", warrior.Inventory.GetDescription());
		}

		[Theory]
		[InlineData("Warriror", 4.0)]
		[InlineData("Rogue", 3.0)]
		[InlineData("Wizard", 2.0)]
		[InlineData("Priest", 2.0)]
		public void StrProfitIndexDependsOnClass(string cls, double profit)
		{
			var hero = Make(cls);
			// A +4 Str property is worth 4 to a warrior, 3 to a rogue and 2 to a wizard or priest.
			// Two +2 properties add up to the same.
			Assert.Equal(profit, new ChangeStrProperty(4).HeroProfitIndex(hero));
			var twoProperties = new Artifact("a", ArtifactEnum.Belt, new List<IArtifactProperty> { new ChangeStrProperty(2), new ChangeStrProperty(2) });
			Assert.Equal(profit, hero.GetProfitIndex(twoProperties));
			hero.WearArtifact(Ring(4));
			// An artifact only as good as the one worn is not worth a swap. A better one, or one
			// for an empty slot, is.
			Assert.False(hero.ShouldWearArtifact(Ring(4)));  // equal is not worth a swap
			Assert.True(hero.ShouldWearArtifact(Ring(5)));
			Assert.True(hero.ShouldWearArtifact(Ring(1, ArtifactEnum.Ring2)));
		}

		[Fact]
		public void StrProfitIndexThrowsForAHeroWithoutAClass()
		{
			// A plain Hero has no class, so the profit index throws.
			Assert.Throws<Exception>(() => new ChangeStrProperty(1).HeroProfitIndex(Make("")));
		}

		[Fact]
		public void TakeArtifactDressesTheBestLivingHeroAndPassesOnWhatIsSwapped()
		{
			var wizard = Make("Wizard");
			var warrior = Make("Warriror", -1);
			var rogue = Make("Rogue");
			var party = NewParty(wizard, warrior, rogue);
			var four = Ring(4);
			// Dead heroes are skipped. Among the living, the rogue's factor of 3 beats the
			// wizard's 2.
			party.TakeArtifact(four); // the dead warrior would gain most: the rogue (3) beats the wizard (2)
			Assert.Same(four, rogue.Inventory.Get(ArtifactEnum.Ring1));
			Assert.Empty(warrior.Inventory.GetArtifacts());
			Assert.Empty(wizard.Inventory.GetArtifacts());
			var eight = Ring(8);
			// The artifact taken off in a swap is offered again and goes to the next hero who
			// gains from it.
			party.TakeArtifact(eight); // the rogue swaps, the +4 goes to the wizard
			Assert.Same(eight, rogue.Inventory.Get(ArtifactEnum.Ring1));
			Assert.Same(four, wizard.Inventory.Get(ArtifactEnum.Ring1));
			Assert.Empty(party.Artifacts);
			var one = Ring(1);
			// Nobody takes the +1 ring because the rogue wears +8 and the wizard +4, so it stays
			// in the party's carried artifacts.
			party.TakeArtifact(one); // nobody wants it
			Assert.Equal(new[] { one }, party.Artifacts);
			Assert.Same(four, wizard.Inventory.Get(ArtifactEnum.Ring1));
		}

		[Fact]
		public void TakeExperienceSplitsOverLivingHeroesWithAFloorOfOne()
		{
			var dead = Make("Wizard", -1);
			var living = new[] { Make("Rogue"), Make("Priest"), Make("Warriror") };
			var party = NewParty(living[0], dead, living[1], living[2]);
			foreach (var (xp, progress) in new[] { (10, "3/10"), (2, "4/10"), (0, "4/10"), (20, "0/20") })
			{
				// 10 XP over three living heroes gives 3 each. 2 XP gives 0 each, raised to 1 (3
				// becomes 4). 0 XP adds nothing. 20 XP gives 6 each, which reaches level 2 with
				// 0/20.
				party.TakeExperience(xp);
				Assert.All(living, h => Assert.Equal(progress, h.GetProgressXp()));
			}
			Assert.Equal("0/10", dead.GetProgressXp());
			// A party with only dead heroes gives no XP to anyone.
			NewParty(dead).TakeExperience(10);
			Assert.Equal("0/10", dead.GetProgressXp());
		}

		[Fact]
		public void RandomQuestStepPicksByWeightAndBecomesThePick()
		{
			UnityEngine.Random.InitState(3);
			var light = new QuestStep { Description = "light" };
			var heavy = new QuestStep { Description = "heavy" };
			heavy.AddQuestStep();
			heavy.GoldBW(1);
			var picks = new List<string>();
			for (var i = 0; i < 400; i++)
			{
				var step = new RandomQuestStep { Decision = "go", Description = "?" };
				step.AddQuestStepWithProbability(new QuestStep { Description = "never" }, 0);
				step.AddQuestStepWithProbability(light, 1);
				step.AddQuestStepWithProbability(heavy, 3);
				// Run replaces the step's description, next steps and effects with those of the
				// drawn outcome, and keeps its Decision.
				step.Run(null);
				picks.Add(step.Description);
				Assert.Equal("go", step.Decision);
				if (step.Description == "heavy")
				{
					Assert.Same(heavy.QuestSteps, step.QuestSteps);
					Assert.Same(heavy.Backwashes, step.Backwashes);
				}
			}
			Assert.DoesNotContain("never", picks);
			// With weights 0, 1 and 3, "light" is expected 100 times in 400 draws. The weight-0
			// outcome is never drawn.
			Assert.InRange(picks.Count(p => p == "light"), 70, 130);
		}

		[Theory]
		[InlineData(new int[0])]
		[InlineData(new[] { 0, 0 })]
		public void RandomQuestStepFailsWithoutAnOutcomeToDraw(int[] weights)
		{
			var step = new RandomQuestStep();
			foreach (var w in weights) step.AddQuestStepWithProbability(new QuestStep(), w);
			// An empty list and all-zero weights both leave nothing to draw.
			Assert.Equal("Ошибка при вычислении RandomQuestStep", Assert.Throws<Exception>(() => step.Run(null)).Message);
		}

		[Theory]
		[InlineData(-1, false, "win")]
		[InlineData(1000, false, "lose")]
		[InlineData(1000, true, "win")]
		public void FightQuestStepBecomesItsOutcome(int dc, bool oneResult, string outcome)
		{
			// With oneResult, only a victory step is set, and it is taken even against DC 1000.
			var step = new QuestStep().AddFightQuestStep(dc, oneResult);
			step.VictoryQS.Description = "win";
			step.VictoryQS.XpBW(5);
			if (!oneResult) step.DefeatQS.Description = "lose";
			var chosen = outcome == "win" ? step.VictoryQS : step.DefeatQS;
			step.Run(NewParty(Make("")));
			Assert.Equal(outcome, step.Description);
			Assert.Same(chosen.Backwashes, step.Backwashes);
			Assert.Same(chosen.QuestSteps, step.QuestSteps);
		}

		[Fact]
		public void BuildersChainAndEffectsDescribeThemselves()
		{
			var step = new QuestStep();
			var ring = Ring(2);
			var sword = Ring(3, ArtifactEnum.RightHand);
			var chained = step.DestroyAdventureBW().GoldBW(10).XpBW(15).FameBW(-3).ReputationBW(0).HpBW(-30)
				.RestHpPercentBW(30).NewQuestBW("place", "quest").NotificationBW("n", "d", 1f).ArtifactBW(ring).ArtifactBW(sword);
			Assert.Same(step, chained);
			Assert.Equal(new[]
			{
				"Конец приключения", "Золото: +10", "Xp: +15", "Известность: -3", "Репутация: 0", "Hp: -30", "Hp: +30%", "", "",
				"Кольцо силы\n\tСила +2\n\tЦена: 4\nМеч силы\n\tСила +3\n\tЦена: 9"
			}, step.Backwashes.Select(b => b.GetDescription()));
			Assert.Equal(string.Empty, new ArtifactBW().GetDescription());
		}

		[Fact]
		public void PartyEffectsChangeThePartyAndNeedIt()
		{
			var hurt = Make("Warriror", 75);
			var fresh = Make("Warriror");
			var party = NewParty(hurt, fresh);
			var ring = Ring(2);
			var effects = new BackwashCreator().FameBW(5).ReputationBW(-2).HpBW(-30).RestHpPercentBW(30).XpBW(20).ArtifactBW(ring).DestroyAdventureBW();
			// Take(6) skips DestroyAdventureBW, which is never run here.
			foreach (var bw in effects.Backwashes.Take(6)) bw.Run(null, party);
			Assert.Equal(5, party.Fame);
			Assert.Equal(-2, party.Reputatuion);
			Assert.Equal(58, hurt.Hp);   // 75 - 30 = 45, then (int)(45 * 1.3)
			Assert.Equal(150, fresh.Hp); // 120 * 1.3 is clamped
			// 20 XP over two heroes gives 10 each: level 2 with 0/20.
			Assert.Equal("0/20", fresh.GetProgressXp());
			// Both warriors gain equally from the ring, and it goes to the first, the hurt one.
			Assert.Same(ring, hurt.Inventory.Get(ArtifactEnum.Ring1));
			// Resting by -100% takes all HP, so every hero, and so the party, is dead.
			new BackwashCreator().RestHpPercentBW(-100).Backwashes[0].Run(null, party);
			Assert.True(party.Dead);
			// Run without a party throws NotImplementedException for every effect.
			Assert.All(effects.Backwashes, bw => Assert.Throws<NotImplementedException>(() => bw.Run()));
		}

		static Actor NewActor<T>(int hp, int armor = 0) where T : Actor
		{
			var actor = new GameObject("actor").AddComponent<T>();
			actor.CurrentHitPoints = hp;
			actor.CurrentArmor = armor;
			actor.Damage = 5; // the roll is 75% of 5 rounded (4) up to 5 exclusive: always 4
			return actor;
		}

		[Theory]
		[InlineData(0, false, 96, 0)]
		[InlineData(2, false, 99, 0)] // armour takes its value + 1, then is used up
		[InlineData(2, true, 98, 0)]  // flame counts half the armour
		[InlineData(4, true, 99, 1)]
		[InlineData(6, false, 100, 2)] // armour above the damage takes it all: no heal
		[InlineData(10, true, 100, 6)]
		public void ResolveHitLetsArmourAndFlameShareTheDamage(int armor, bool flame, int hp, int armorLeft)
		{
			var attacker = NewActor<Actor>(100);
			attacker.FlameAttack = flame;
			var target = NewActor<Actor>(100, armor);
			World.ResolveHit(attacker, target);
			Assert.Equal(hp, target.CurrentHitPoints);
			Assert.Equal(armorLeft, target.CurrentArmor);
		}

		[Fact]
		public void ResolveHitKillingACpuActorGivesExpAndDestroysIt()
		{
			// An empty scene is loaded so that Frame can carry out the destroy queued by the
			// killing hit.
			EngineLoop.RegisterScene("rules", () => { });
			EngineLoop.LoadNow("rules");
			var attacker = NewActor<Actor>(100);
			var cpu = NewActor<CpuActor>(4);
			var survivor = NewActor<CpuActor>(5);
			var player = NewActor<Actor>(4);
			var exp = Account.Exp;
			World.ResolveHit(attacker, survivor);
			World.ResolveHit(attacker, player);
			// Hitting a CpuActor that survives (5 HP against 4 damage) or a player Actor gives no
			// Exp.
			Assert.Equal(exp, Account.Exp);
			World.ResolveHit(attacker, cpu);
			Assert.Equal(exp + 1, Account.Exp);
			EngineLoop.Frame();
			// The killed CpuActor is destroyed at the next frame, and Unity's == then treats it as
			// null.
			Assert.True(cpu == null);
			Assert.False(survivor == null || player == null);
		}
	}
}
