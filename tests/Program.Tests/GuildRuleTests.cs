/*
 * These tests pin the rules that the guild's jobs rest on, each inside the scene the host builds.
 * Quests are started with QuestManager.PassQuest, which opens the step window without walking, and
 * extra adventures are placed with Place. Checks go through the same singletons and UI texts as
 * GuildJobTests, using GuildKit's helpers.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Contracts;
using Assets.Scripts.Heroes;
using Assets.Scripts.Locations;
using Assets.Scripts.Quests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GuildHall = Assets.Scripts.Guild.Guild;

namespace Program.Tests
{
	/// <summary>The rules the guild's jobs rest on, each through the scene the host builds.</summary>
	public class GuildRuleTests
	{
		/// <summary>
		/// Places the quest's adventure at the named location and returns it, for tests that pass
		/// it straight to PassQuest.
		/// </summary>
		static Adventure Place(string location, string quest) { return LocationManager.Instance.AddAdventure(location, quest); }

		[Fact]
		public void TakeDecision_AFirstStepThatIsAlsoLastRunsItsEffectsOnClose()
		{
			var game = GuildKit.Start();
			var party = GuildKit.Party();
			var adventure = Place("Ривас", "TestQuest");
			QuestManager.Instance.PassQuest(party, adventure);
			// One short wait lets the step window open after PassQuest.
			game.Run("wait 0.02");
			Assert.Equal("Закрыть", GuildKit.Text("QuestStepWindow/Button0/Text"));
			// The artifacts are not given before the window is closed: the effects of a step that
			// is both first and last run on Close.
			Assert.Empty(party.Artifacts);
			game.Run("click Button0");
			// A destroyed Unity object converts to false, so this checks that the adventure is
			// gone.
			Assert.False(adventure);
			// Four belts and four cloaks worn; the five left over go to storage as the party, sent home, enters at once.
			Assert.All(party.Heroes, h => Assert.Equal(3, h.Inventory.GetStrBonus()));
			Assert.Equal(5, GuildHall.Instance.StoredArtifacts.Count);
			Assert.Contains(party, GuildHall.Instance.RecoveringParties);
			Assert.False(GuildKit.Shown("QuestStepWindow") || TimeManager.Instance.Stopped);
			// A notification appears within 3.1 seconds of closing.
			game.Run("wait 3.1");
			Assert.Equal("Уведомление", GuildKit.Text("NotifierWindow/TextHeader"));
		}

		[Fact]
		public void TakeDecision_ChoicesLeadOnAndFightsAndRandomStepsBecomeAnOutcome()
		{
			var game = GuildKit.Start();
			var party = GuildKit.Party();
			QuestManager.Instance.PassQuest(party, QuestManager.GetAdventure("TheEndIsNearQuest"));
			game.Run("click Button1");
			Assert.Equal("Решить проблему раз и навсегда", GuildKit.Text("QuestStepWindow/TextHeader"));
			// Choosing Button1 pays 15 gold as soon as its step opens, before any Close.
			Assert.Equal(15, GameManager.Instance.Gold);
			game.Run("click Button0");
			var rats = QuestManager.GetAdventure("RatsQuest");
			QuestManager.Instance.PassQuest(party, rats);
			game.Run("click Button1");
			// The rats outcome is drawn at random, so either text is allowed. Either way the
			// adventure is already destroyed and the only button is Close.
			Assert.Contains(GuildKit.Text("QuestStepWindow/TextBody"), new[] { "Радостный хозяин долго жмёт вам руку и оставляет мешочек золота в качестве оплаты.", "Партии еле удаётся выбраться из крысиного ада." });
			Assert.False(rats);
			Assert.Equal("Закрыть", GuildKit.Text("QuestStepWindow/Button0/Text"));
			game.Run("click Button0");
			QuestManager.Instance.PassQuest(party, QuestManager.GetAdventure("FarmQuest"));
			game.Run("click Button0");
			Assert.Contains(GuildKit.Text("QuestStepWindow/TextBody"), new[] { "Вы помогаете фермеру уборкой и складированием урожая.", "Пока вы помогали фермеру с урожаем, на ферму напали бандиты" });
			// The header shows the choice that led here, while the body is the drawn outcome.
			Assert.Equal("Помочь", GuildKit.Text("QuestStepWindow/TextHeader"));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void TakeDecision_AnEffectThatKillsThePartyRemovesItAndEndsTheGame()
		{
			var game = GuildKit.Start();
			var party = GuildKit.Party();
			// With 20 HP each, the brawl choice in the tavern quest is enough to kill all four.
			party.Heroes.ForEach(h => h.Hp = 20);
			QuestManager.Instance.PassQuest(party, Place("Под оком Всевышнего", "TavernMeetingQuest"));
			game.Run("click Button0", "click Button0", "click Button0");
			Assert.Equal(1, party.Heroes[0].CurrentXP);
			Assert.Equal("Попытаться разнять дерущихся", GuildKit.Text("QuestStepWindow/Button2/Text"));
			game.Run("click Button2");
			Assert.True(party.Dead);
			// The dead party's object is destroyed, its panels are removed, and it leaves the
			// guild list. The end of the game shows one frame later.
			Assert.False(party);
			Assert.False(GuildKit.Shown("QuestStepWindow"));
			Assert.Empty(Object.FindObjectsOfType<PanelPartyManager>());
			Assert.Empty(GuildHall.Instance.RecoveringParties);
			game.Run("wait 0.02");
			Assert.Equal("Конец", GuildKit.Text("TextResult"));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void GuildEnter_BuriesNamedCorpsesInPlaceStoresArtifactsAndLodgesOnce()
		{
			var game = GuildKit.Start();
			var party = GuildKit.Party();
			var heroes = party.Heroes;
			heroes[1].WearArtifact(ArtifactFactory.CreateChangeStr(ArtifactEnum.Head, 2));
			heroes[1].Hp = 0;
			// Negative HP counts as dead too, so two heroes die here.
			heroes[3].Hp = -5;
			party.Artifacts.Add(ArtifactFactory.CreateChangeStr(ArtifactEnum.Boots, 1));
			GuildHall.Instance.Leave(party);
			GuildHall.Instance.Enter(party);
			// Both corpses stay in their places with an empty name.
			Assert.Equal(new[] { "Feroka", "", "Garun", "" }, heroes.Select(h => h.Name));
			Assert.IsType<DeadBody>(heroes[3]);
			// The +2 helmet taken from hero 1's corpse is now worn by hero 0.
			Assert.Equal(2, heroes[0].Inventory.GetStrBonus());
			Assert.Equal(new[] { "Сапоги силы" }, GuildHall.Instance.StoredArtifacts.Select(a => a.Name));
			Assert.Empty(party.Artifacts);
			// A second return buries no one again: the dead list keeps two entries, and the party
			// is lodged only once.
			GuildHall.Instance.Leave(party);
			GuildHall.Instance.Enter(party);
			Assert.Equal("День 1: Elion. Уровень 1.\nДень 1: Hargeron. Уровень 1.\n", GuildKit.Text("TextDeadList"));
			Assert.Equal(new[] { party }, GuildHall.Instance.RecoveringParties);
			game.OpenGuild();
			// The party appears once in the parties tab even after entering twice.
			Assert.Equal(1, game.Run("screen").Split('\n').Count(l => l.Contains("TabParties/ListContent/PanelParty(Clone)/Avatar0/TextName: Feroka")));
			Assert.Equal("DeadBody", GuildKit.Find("Canvas/PanelParty(Clone)/Avatar1/ImageHero").GetComponent<Image>().sprite.name);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void HeroSwaper_SelectsCancelsSwapsAndRemovesAPartyLeftDead()
		{
			var game = GuildKit.Start();
			game.OpenGuild();
			game.Run("click ButtonHire");
			var first = GuildKit.Party(0);
			var second = GuildKit.Party(1);
			const string avatar = "TabParties/ListContent/PanelParty(Clone)/Avatar";
			game.Run("click " + avatar + "1/ImageHero");
			// Clicking an avatar selects it, and clicking it again cancels the choice.
			Assert.True(GuildKit.Find(avatar + "1/ImageSelection").GetComponent<Image>().enabled);
			game.Run("click " + avatar + "1/ImageHero");
			Assert.False(GuildKit.Find(avatar + "1/ImageSelection").GetComponent<Image>().enabled);
			game.Run("click " + avatar + "1/ImageHero", "click " + avatar + "2/ImageHero");
			// Swapping two heroes of the same party swaps their order: Elion and Garun trade
			// places.
			Assert.Equal(new[] { "Feroka", "Garun", "Elion", "Hargeron" }, first.Heroes.Select(h => h.Name));
			Assert.False(GuildKit.Find(avatar + "1/ImageSelection").GetComponent<Image>().enabled);
			first.Heroes[0].Hp = 0;
			second.Heroes.Take(3).ToList().ForEach(h => h.Hp = 0);
			// First's dead hero 0 is swapped with second's only living hero. Second is left all
			// dead and is removed, and one main panel stays.
			game.Run("click " + avatar + "0/ImageHero", "click " + avatar + "3/ImageHero#2");
			Assert.Equal("Sulphur", first.Heroes[0].Name);
			Assert.False(second);
			Assert.Equal(new[] { first }, GameManager.GetParties());
			Assert.Equal(new[] { first }, GuildHall.Instance.RecoveringParties);
			Assert.Single(Object.FindObjectsOfType<PanelPartyManager>(), p => p.Main);
			Assert.Empty(EngineLoop.Errors);
		}

		[Theory]
		[InlineData("gold 199", "")]
		[InlineData("gold 200", "Победа!")]
		[InlineData("all dead", "Конец")]
		[InlineData("gold 200 with the clock stopped", "")]
		public void EndOfGame_AllPartiesDeadDay51OrTwoHundredGold(string state, string result)
		{
			var game = GuildKit.Start();
			// The open menu stops the clock, and with it the end-of-game check, so 200 gold wins
			// nothing.
			if (state.Contains("stopped")) game.Run("press Escape");
			if (state.StartsWith("gold")) GameManager.Instance.Gold = int.Parse(state.Split(' ')[1]);
			else GuildKit.Party().Heroes.ForEach(h => h.Hp = 0);
			game.Run("wait 0.02");
			Assert.Equal(result, GuildKit.Text("TextResult"));
			// The clock is stopped exactly when the game has ended or the menu is open.
			Assert.Equal(result != "" || state.Contains("stopped"), TimeManager.Instance.Stopped);
		}

		[Fact]
		public void ContractInfo_FirstDelayLiesBetweenFirstAppearAndDeviationLaterOnesBetweenPeriodAndDeviation()
		{
			// A fixed seed makes the draws, and so the checks for a value near each edge,
			// repeatable.
			UnityEngine.Random.InitState(7);
			// The arguments give 100 as the first appearance, 60 as the period and 30 as the
			// deviation: first delays fall in 30..100, later ones in 30..60.
			var first = Enumerable.Range(0, 200).Select(i => new ContractInfo("HeadHunterQuest", 100, 60, 30)).ToList();
			Assert.All(first, c => Assert.InRange(c.TimeToAppear, 30, 100));
			Assert.Contains(first, c => c.TimeToAppear > 90);
			first.ForEach(c => c.NewTimeToAppear());
			Assert.All(first, c => Assert.InRange(c.TimeToAppear, 30, 60));
			Assert.Contains(first, c => c.TimeToAppear < 35);
		}

		[Fact]
		public void TabQuests_BuyIsEnabledOnlyWhenGoldCoversTheSelectedPriceAndOnlyInTheOfferView()
		{
			var game = GuildKit.Start();
			game.OpenGuild();
			var buy = GuildKit.Find("ButtonBuy").GetComponent<Button>();
			GameManager.Instance.Gold = 3;
			game.Run("click QuestListItem(Clone)");
			// Gold 3 is below the price of 4, so Buy stays disabled and clicking it spends
			// nothing.
			Assert.False(buy.interactable);
			game.Run("click ButtonBuy");
			Assert.Equal(3, GameManager.Instance.Gold);
			GameManager.Instance.Gold = 4;
			game.Run("click QuestListItem(Clone)");
			Assert.True(buy.interactable);
			game.Run("click ButtonActive");
			// The active view hides Buy and shows Where and Start. Going back to the offers clears
			// the selection, so Buy is disabled again.
			Assert.False(GuildKit.Shown("ButtonBuy") || buy.interactable);
			Assert.True(GuildKit.Shown("ButtonWhere") && GuildKit.Shown("ButtonStart"));
			game.Run("click ButtonOffered");
			Assert.False(GuildKit.Shown("ButtonWhere") || GuildKit.Shown("ButtonStart") || buy.interactable);
			game.Run("click QuestListItem(Clone)", "click ButtonBuy");
			// Buying at exactly the price leaves 0 gold and disables Buy again.
			Assert.Equal(0, GameManager.Instance.Gold);
			Assert.False(buy.interactable);
			Assert.NotNull(QuestManager.GetAdventure("PeasantUprising"));
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
