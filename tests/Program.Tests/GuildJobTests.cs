/*
 * These tests drive the "guild" scene built by the host. Each test sends text commands (press,
 * click, mouse, wait, screen) through a Game, then checks the singletons (TimeManager,
 * GameManager, QuestManager, the guild) and the texts the UI shows. GuildKit holds the shared
 * steps. Start loads the scene and closes the opening menu so the clock runs. Shown and Text find
 * objects by the end of their path. ClickAt turns a world point into a screen click. GoTo sends
 * the selected party to a quest and waits for its window. Most tests end by checking that the
 * engine logged no errors.
 */
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Heroes;
using Assets.Scripts.Locations;
using Assets.Scripts.Quests;
using Assets.Scripts.Tools;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GuildHall = Assets.Scripts.Guild.Guild;

namespace Program.Tests
{
	/// <summary>Drives the scene "guild" that the host builds.</summary>
	public static class GuildKit
	{
		/// <summary>The scene anew, the opening menu closed with Escape (the clock runs).</summary>
		public static Game Start(int seed = 1)
		{
			var game = TestKit.Start("guild", seed);
			// The scene opens with the main menu shown and the clock stopped, as G1 checks.
			// Without this Escape, waits would not advance the days.
			game.Run("press Escape");
			return game;
		}

		public static GameObject Find(string path) { return Commands.Find(path); }
		/// <summary>
		/// A "/" is put before both the object's path and the wanted suffix, so "Button0" matches a
		/// whole path segment, never the tail of a longer name. The root object can match too. Only
		/// objects active in the hierarchy count, so a hidden window reports false.
		/// </summary>
		public static bool Shown(string path) { return EngineLoop.AllObjects().Any(o => o.activeInHierarchy && ("/" + Commands.PathOf(o)).EndsWith("/" + path)); }
		/// <summary>The text of the object at that path, shown or not.</summary>
		public static string Text(string path) { return EngineLoop.AllObjects().First(o => ("/" + Commands.PathOf(o)).EndsWith("/" + path)).GetComponent<Text>().text; }
		/// <summary>
		/// Index 0 is the party the scene starts with. After a hire, index 1 is the hired party, as
		/// G7 and G10 use it.
		/// </summary>
		public static Party Party(int index = 0) { return GameManager.GetParties()[index]; }

		/// <summary>A left click on the map at a world point (the party covers the guild's centre).</summary>
		public static string ClickAt(this Game game, Vector3 world)
		{
			// The point is projected through the main camera as it stands now, so clicks still hit
			// their target after the camera has scrolled.
			var p = Camera.main.WorldToScreenPoint(world);
			// InvariantCulture makes the coordinates print with a dot on every machine. The mouse
			// is moved first, then Mouse0 is pressed at that spot.
			return game.Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y), "press Mouse0");
		}

		/// <summary>
		/// The click lands 0.7 to the right of the guild's centre because the party sits on the
		/// centre and would take the click there. The short wait gives the window time to open. The
		/// returned outputs are joined, so G6 can put them before a "screen" dump.
		/// </summary>
		public static string OpenGuild(this Game game) { return game.ClickAt(GuildHall.Instance.transform.position + new Vector3(0.7f, 0)) + game.Run("wait 0.02"); }
		public static string Click(this Game game, Adventure adventure) { return game.ClickAt(adventure.transform.position); }

		/// <summary>Sends the selected party to the adventure of that quest and waits until its window opens.</summary>
		public static void GoTo(this Game game, string quest, string walk = "2.5")
		{
			// The first click only opens AdventureInfo (see G4). ButtonGo sends the party. The
			// walk time must cover the distance: the default is 2.5 seconds, and farther places
			// pass 4.5.
			game.Click(QuestManager.GetAdventure(quest));
			game.Run("click ButtonGo", "wait " + walk);
			// If the walk is too short, the test fails here, before any choice is clicked.
			Assert.True(Shown("QuestStepWindow"));
		}
	}

	public class GuildJobTests
	{
		[Fact]
		public void G1_StartCreatesTheFirstPartyAdventuresAndTheContract()
		{
			// This test uses TestKit.Start directly, not GuildKit.Start, so it sees the scene
			// before Escape: menu shown, clock stopped.
			var game = TestKit.Start("guild", 1);
			// "screen" returns one "path: text" line per text object, which the Contains checks
			// search.
			var screen = game.Run("screen");
			Assert.Contains("Canvas/GoldText: Золото: 0", screen);
			Assert.Contains("Canvas/TextDays: День: 1", screen);
			Assert.Contains("Canvas/PanelParty(Clone)/Avatar3/TextName: Hargeron", screen);
			Assert.True(TimeManager.Instance.Stopped);
			Assert.True(Shown("MainMenuPanel"));
			var party = GuildKit.Party();
			Assert.Equal("Братья из Фелрима", party.Name);
			Assert.Same(party, GameManager.Instance.SelectedParty);
			Assert.Equal("PartySelected", party.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Contains(party, GuildHall.Instance.RecoveringParties);
			// Each entry also records whether the adventure sits exactly on its location's
			// position. All seven starting adventures must do so.
			var adventures = QuestManager.GetAdventures(true).Select(a => a.Location.Name + ":" + a.QuestClassName + ":" + (a.transform.position == a.Location.transform.position));
			Assert.Equal(new[] { "Трондхейм:EnforceTheLawQuest:True", "ФелримФермер:FarmQuest:True", "Сарим:HeadHunterQuest:True", "Пропавший караван:MissingCorovan:True",
				"Арнсбаим:PunishThievsQuest:True", "Барбаим:RatsQuest:True", "Сангуин:TheEndIsNearQuest:True" }, adventures);
			// Exactly one contract is on offer at the start. G9 waits while the count stays at
			// one.
			var offer = QuestManager.Instance.GetPayableLocationQuests().Single();
			Assert.Equal("Нормахт", offer.LocationName);
			Assert.Equal("Проблемы с крестьянами", offer.Quest.Header);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G2_EscapeTogglesTheMenuDay51EndsTheGameNewGameReloadsExitQuits()
		{
			var game = GuildKit.Start();
			Assert.False(TimeManager.Instance.Stopped);
			Assert.False(Shown("MainMenuPanel"));
			game.Run("press Escape");
			Assert.True(TimeManager.Instance.Stopped);
			Assert.True(Shown("MainMenuPanel"));
			game.Run("press Escape");
			// With 0.05 seconds a day, the 3-second wait would cover 60 days. Days still reads 51,
			// which shows the game ends on day 51 and the clock stops counting.
			TimeManager.Instance.DayDuration = 0.05f;
			game.Run("wait 3");
			Assert.Equal("Конец", GuildKit.Text("TextResult"));
			Assert.Equal(51, TimeManager.Instance.Days);
			game.Run("press Escape");
			Assert.True(Shown("MainMenuPanel"));
			// The old instance is kept so the test can show that New Game reloads the scene and
			// brings a new TimeManager.
			var old = TimeManager.Instance;
			game.Run("click ButtonNewGame");
			Assert.NotSame(old, TimeManager.Instance);
			Assert.Equal(1, TimeManager.Instance.Days);
			Assert.Equal("", GuildKit.Text("TextResult"));
			Assert.Single(GameManager.GetParties());
			game.Run("press Escape", "wait 0.1");
			Assert.False(TimeManager.Instance.Stopped);
			// The first notification comes after about 30 seconds (G8: not at 29.8, shown by
			// 30.2). New Game still works while that window is open.
			game.Run("wait 30.2");
			Assert.True(Shown("NotifierWindow"));
			// DayDuration is read when the string is built, before the reload. That instance is
			// already a fresh one with the default length, so one day plus 0.1 reaches day 2.
			game.Run("press Escape", "click ButtonNewGame", "press Escape", "wait " + (TimeManager.Instance.DayDuration + 0.1f).ToString(CultureInfo.InvariantCulture));
			Assert.Equal(2, TimeManager.Instance.Days);
			game.Run("press Escape", "click ButtonExit");
			Assert.True(game.Finished);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G3_EachDayDurationADayPassesAndRestingHeroesHeal()
		{
			var game = GuildKit.Start();
			var heroes = GuildKit.Party().Heroes;
			// A resting hero heals 20 a day: 50 becomes 70. The 140 stops at 150, that hero's
			// maximum.
			heroes[0].Hp = 50;
			heroes[3].Hp = 140;
			// At 4.8 seconds it is still day 1, and by 5.2 it is day 2, so a day lasts between
			// those times.
			game.Run("wait 4.8");
			Assert.Equal(1, TimeManager.Instance.Days);
			game.Run("wait 0.4");
			Assert.Equal("День: 2", GuildKit.Text("TextDays"));
			Assert.Equal(70, heroes[0].Hp);
			Assert.Equal(150, heroes[3].Hp);
			// With the menu open the clock is stopped, so ten seconds pass no day.
			game.Run("press Escape", "wait 10");
			Assert.Equal(2, TimeManager.Instance.Days);
		}

		[Fact]
		public void G4_ClickingAnAdventureShowsItsQuestGoSendsTheParty()
		{
			var game = GuildKit.Start();
			var adventure = QuestManager.GetAdventure("TheEndIsNearQuest");
			game.Click(adventure);
			Assert.Equal("Конец близок", GuildKit.Text("AdventureInfo/TextHeader"));
			Assert.StartsWith("К вам приходит посыльный", GuildKit.Text("AdventureInfo/TextBody"));
			// Opening an adventure's info stops the clock. Closing it or choosing Go starts it
			// again.
			Assert.True(TimeManager.Instance.Stopped);
			game.Run("click AdventureInfo/ButtonClose");
			Assert.False(Shown("AdventureInfo") || TimeManager.Instance.Stopped);
			game.Click(adventure);
			game.Run("click ButtonGo");
			Assert.False(Shown("AdventureInfo") || TimeManager.Instance.Stopped);
			Assert.Same(adventure.gameObject, GuildKit.Party().GetComponent<PartyMovement>().Target);
			// A party leaves the guild's recovering list as soon as it sets out.
			Assert.DoesNotContain(GuildKit.Party(), GuildHall.Instance.RecoveringParties);
		}

		/// <summary>
		/// A local shortcut, so the asserts below read short.
		/// </summary>
		static bool Shown(string path) { return GuildKit.Shown(path); }

		[Fact]
		public void G5_APartyWalksToTheAdventureStepsThroughItsChoicesAndWalksHome()
		{
			var game = GuildKit.Start();
			var party = GuildKit.Party();
			game.GoTo("TheEndIsNearQuest");
			Assert.True(TimeManager.Instance.Stopped);
			Assert.Equal("Конец близок", GuildKit.Text("QuestStepWindow/TextHeader"));
			Assert.Equal("Решить проблему раз и навсегда", GuildKit.Text("QuestStepWindow/Button1/Text"));
			// This step offers two choices, Button0 and Button1. Button2 and the effects panel
			// stay hidden until a choice is made.
			Assert.False(Shown("QuestStepWindow/Button2") || Shown("PanelBackwashes"));
			game.Run("click Button0");
			// The quest gives 12 XP, shared by four heroes, so each gets 3, which the CurrentXP
			// check below reads.
			Assert.Equal("Конец приключения\nЗолото: +5\nИзвестность: +2\nРепутация: +1\nXp: +12\n", GuildKit.Text("TextBackwashes"));
			Assert.Equal("Закрыть", GuildKit.Text("QuestStepWindow/Button0/Text"));
			Assert.False(Shown("QuestStepWindow/Button1"));
			Assert.Equal(5, GameManager.Instance.Gold);
			Assert.Equal(new[] { 2, 1, 3 }, new[] { party.Fame, party.Reputatuion, party.Heroes[0].CurrentXP });
			// The "end of adventure" effect removes the adventure, so the lookup by quest name
			// finds nothing.
			Assert.Null(QuestManager.GetAdventure("TheEndIsNearQuest"));
			// Button0 now reads "Закрыть": it closes the window and sends the party home.
			game.Run("click Button0");
			Assert.False(Shown("QuestStepWindow") || TimeManager.Instance.Stopped);
			game.Run("wait 1");
			Assert.DoesNotContain(party, GuildHall.Instance.RecoveringParties);
			game.Run("wait 1.5");
			Assert.Contains(party, GuildHall.Instance.RecoveringParties);
			// After walking home, the party stands within 0.1 of the world origin, where the guild
			// is.
			Assert.True(party.transform.position.magnitude < 0.1f);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G5_AFightsOutcomeBringsItsOwnEffects()
		{
			var game = GuildKit.Start();
			var party = GuildKit.Party();
			// A ring of -5 Str on every hero weakens the party enough to lose the merchant fight.
			party.Heroes.ForEach(h => h.WearArtifact(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, -5)));
			Singleton<LocationManager>.Instance.AddAdventure("Под оком Всевышнего", "ThiefAimingQuest");
			game.GoTo("ThiefAimingQuest", "4.5");
			game.Run("click Button1"); // attack the merchant: so weakened, the party loses to DC 33
			Assert.Equal(new[] { 1, -2 }, new[] { party.Fame, party.Reputatuion });
			Assert.Null(QuestManager.GetAdventure("ThiefAimingQuest"));
			// The walk home takes as long as the 4.5-second walk out.
			game.Run("click Button0", "wait 4.5");
			// 2000 XP raises the heroes many levels, and full HP lets them win every fight on the
			// spider path.
			party.Heroes.ForEach(h => { h.AddXP(2000); h.Hp = h.MaxHp; });
			Singleton<LocationManager>.Instance.AddAdventure("Поместье Селту", "SpidersQuest");
			game.GoTo("SpidersQuest", "4.5");
			// the fast path, its pack fight won, then burning and the big spider won
			game.Run("click Button1", "click Button0", "click Button0", "click Button0", "click Button0");
			// The 35 gold is everything the two quests paid in total.
			Assert.Equal(35, GameManager.Instance.Gold);
			Assert.Null(QuestManager.GetAdventure("SpidersQuest"));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G6_AReturningPartyBuriesItsDeadStoresItsArtifactsAndRests()
		{
			var game = GuildKit.Start();
			var party = GuildKit.Party();
			game.GoTo("TheEndIsNearQuest");
			game.Run("click Button0");
			var feroka = party.Heroes[0];
			feroka.WearArtifact(ArtifactFactory.CreateChangeStr(ArtifactEnum.Boots, 1));
			// Hp 0 counts as dead, so this hero is buried when the party comes back.
			feroka.Hp = 0;
			party.Artifacts.Add(ArtifactFactory.CreateChangeStr(ArtifactEnum.Head, 3));
			game.Run("click Button0", "wait 2.5");
			// The dead hero is replaced in place by a DeadBody, so the party still has four
			// members.
			Assert.IsType<DeadBody>(party.Heroes[0]);
			Assert.Equal(4, party.Heroes.Count);
			// The +1 boots taken from the corpse go to a living hero. The helmet the party carried
			// is stored in the guild and not worn.
			Assert.Equal(1, party.Heroes[3].Inventory.GetStrBonus());
			Assert.Empty(party.Artifacts);
			Assert.Equal("Шлем силы", GuildHall.Instance.StoredArtifacts.Single().Name);
			Assert.Contains(party, GuildHall.Instance.RecoveringParties);
			var screen = game.OpenGuild() + game.Run("screen");
			// The cemetery tab lists each dead hero with the day of death and the level.
			Assert.Contains("TabCemetery/TextDeadList: День 1: Feroka. Уровень 1.", screen);
			Assert.Contains("TabStorage/ListContent/StorageListItem(Clone)/TextName: Шлем силы", screen);
			Assert.Contains("TabParties/ListContent/PanelParty(Clone)/Avatar1/TextName: Elion", screen);
			Assert.Equal("DeadBody", GuildKit.Find("TabParties/ListContent/PanelParty(Clone)/Avatar0/ImageHero").GetComponent<Image>().sprite.name);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G7_TheGuildWindowsTabsActAndClosingResumes()
		{
			var game = GuildKit.Start();
			GuildHall.Instance.StoredArtifacts.Add(ArtifactFactory.CreateChangeStr(ArtifactEnum.Belt, 3));
			game.OpenGuild();
			Assert.True(Shown("GuildWindow") && TimeManager.Instance.Stopped);
			// Parties: hire the second party, then none is left; two portraits swap their heroes.
			game.Run("click ButtonHire", "click ButtonHire");
			Assert.Equal(new[] { "Братья из Фелрима", "Безнадёжные" }, GuildHall.Instance.RecoveringParties.Select(p => p.Name));
			var first = GuildKit.Party(0);
			var second = GuildKit.Party(1);
			// A "#n" suffix picks the n-th object matching the path, here the same avatar in the
			// second party's panel. The two clicks swap first's hero 0 with second's hero 3.
			game.Run("click TabParties/ListContent/PanelParty(Clone)/Avatar0/ImageHero", "click TabParties/ListContent/PanelParty(Clone)/Avatar3/ImageHero#2");
			Assert.Equal("Sulphur", first.Heroes[0].Name);
			Assert.Equal("Feroka", second.Heroes[3].Name);
			// Storage: details, then Sell for the price.
			game.Run("click StorageListItem(Clone)/ButtonSelect");
			Assert.Equal("Пояс силы", GuildKit.Text("TextArtifactName"));
			game.Run("click StorageListItem(Clone)/ButtonSell");
			// The +3 belt sells for 9, the price shown for +3 items in RuleTests. The sale empties
			// the storage.
			Assert.Equal(9, GameManager.Instance.Gold);
			Assert.Empty(GuildHall.Instance.StoredArtifacts);
			// Quests on offer: the price shows; Buy places the adventure and takes the gold.
			game.Run("click TabQuests/ListContent/QuestListItem(Clone)");
			Assert.EndsWith("\nЦена: 4", GuildKit.Text("TextQuestDescription"));
			game.Run("click ButtonBuy");
			// 9 gold minus the price of 4 leaves 5.
			Assert.Equal(5, GameManager.Instance.Gold);
			var bought = QuestManager.GetAdventure("PeasantUprising");
			Assert.Equal("Нормахт", bought.Location.Name);
			Assert.Empty(QuestManager.Instance.GetPayableLocationQuests());
			// Active quests: select highlights, Where animates and moves the camera, Start sends the party.
			game.Run("click ButtonActive");
			var items = game.Run("screen").Split('\n').Where(l => l.Contains("QuestListItem(Clone)/TextName")).ToList();
			// The active list has eight quests: the seven the scene started with plus the one just
			// bought.
			Assert.Equal(8, items.Count);
			// FindIndex counts from 0, while the "#" suffix counts from 1, hence the +1.
			game.Run("click TabQuests/ListContent/QuestListItem(Clone)#" + (items.FindIndex(l => l.EndsWith("Проблемы с крестьянами")) + 1));
			// The selected adventure turns green on the map. Starting it sets it back to white.
			Assert.Equal(new Color(0, 1, 0), bought.GetComponent<SpriteRenderer>().color);
			game.Run("click ButtonWhere");
			Assert.True(bought.GetComponent<Animation>().isPlaying);
			// "Where" moves the camera over the adventure, keeping z at -10.
			Assert.Equal(new Vector3(-9 + 10 / 3f, -6, -10), Camera.main.transform.position);
			game.Run("click ButtonStart");
			Assert.False(Shown("GuildWindow") || TimeManager.Instance.Stopped);
			Assert.Same(bought.gameObject, GameManager.Instance.SelectedParty.GetComponent<PartyMovement>().Target);
			Assert.Equal(Color.white, bought.GetComponent<SpriteRenderer>().color);
			game.OpenGuild();
			game.Run("click GuildWindow/ButtonClose");
			Assert.False(Shown("GuildWindow") || TimeManager.Instance.Stopped);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G8_ANotificationShowsAfterItsDelayAndAcceptPlacesItsQuest()
		{
			var game = GuildKit.Start();
			game.Run("wait 29.8");
			Assert.False(Shown("NotifierWindow"));
			game.Run("wait 0.4");
			Assert.Equal("Одинокий лорд", GuildKit.Text("NotifierWindow/TextHeader"));
			Assert.True(TimeManager.Instance.Stopped);
			// While a notification is up, Time.timeScale is 0 as well as the clock being stopped.
			// Accepting sets it back to 1.
			Assert.Equal(0, Time.timeScale);
			game.Run("click NotifierWindow/Button3");
			Assert.False(Shown("NotifierWindow") || TimeManager.Instance.Stopped);
			Assert.Equal(1, Time.timeScale);
			var spiders = QuestManager.GetAdventure("SpidersQuest");
			Assert.Equal("Поместье Селту", spiders.Location.Name);
			Assert.True(spiders.GetComponent<Animation>().isPlaying);
			// Accepting places the spiders quest, starts its animation and moves the camera over
			// it.
			Assert.Equal(new Vector3(0, 4, -10), Camera.main.transform.position);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G9_TheContractGeneratorOffersAHeadHunterContract()
		{
			var game = GuildKit.Start();
			// The loop waits for up to 110 seconds while only the starting contract is offered.
			// Each notification is accepted so the clock runs on. Any "new contract" header must
			// name the head-hunter contract.
			for (var second = 0; second < 110 && QuestManager.Instance.GetPayableLocationQuests().Count == 1; second++)
			{
				game.Run("wait 1");
				if (!Shown("NotifierWindow")) continue;
				var header = GuildKit.Text("NotifierWindow/TextHeader");
				game.Run("click NotifierWindow/Button3");
				Assert.True(!header.StartsWith("Доступен") || header == "Доступен новый контракт\nОхотник за головами");
			}
			// Last is the contract added after the starting one.
			var contract = QuestManager.Instance.GetPayableLocationQuests().Last();
			Assert.Equal("HeadHunterQuest", contract.QuestClassName);
			Assert.Contains(contract.LocationName, Resources.FindObjectsOfTypeAll<Location>().Select(l => l.Name));
			game.OpenGuild();
			Assert.Contains("QuestListItem(Clone)/TextName: Охотник за головами", game.Run("screen"));
		}

		[Fact]
		public void G10_PanelsSelectAPartyShowItsInfoAndAHerosWindow()
		{
			var game = GuildKit.Start();
			game.OpenGuild();
			game.Run("click ButtonHire", "click GuildWindow/ButtonClose");
			var first = GuildKit.Party(0);
			var second = GuildKit.Party(1);
			// "#2" is the second party's panel on the main canvas.
			game.Run("click Canvas/PanelParty(Clone)/ButtonSelect#2");
			Assert.Same(second, GameManager.Instance.SelectedParty);
			Assert.False(first.Selected);
			Assert.Equal("Party", first.GetComponent<SpriteRenderer>().sprite.name);
			// The panel of the party not selected is drawn partly transparent.
			Assert.True(GuildKit.Find("Canvas/PanelParty(Clone)#1").GetComponent<Image>().color.a < 1);
			second.Artifacts.Add(ArtifactFactory.CreateChangeStr(ArtifactEnum.Ring1, 1));
			game.Run("click Canvas/PanelParty(Clone)/ButtonInfo#2");
			// The party's own carried artifacts make up the inventory text, not what its heroes
			// wear.
			Assert.Equal(new[] { "Безнадёжные", "Кольцо силы\n", "Huginn", "150/150" },
				new[] { "TextPartyName", "TextInventory", "PanelHeroInfo0/TextName", "PanelHeroInfo0/TextHP" }.Select(GuildKit.Text));
			game.Run("click PartyInfo/ButtonClose");
			Assert.False(Shown("PartyInfo"));
			first.Heroes[3].WearArtifact(ArtifactFactory.CreateChangeStr(ArtifactEnum.Armor, 2));
			game.Run("click Canvas/PanelParty(Clone)/Avatar3/ImageHero");
			Assert.True(TimeManager.Instance.Stopped);
			// The armour adds its +2 to Hargeron's Str, giving 7 on the hero window.
			Assert.Equal(new[] { "Hargeron", "7", "Броня силы\n\tСила +2\n\tЦена: 4" },
				new[] { "NameText", "StrText", "EquipText" }.Select(GuildKit.Text));
			game.Run("click HeroWindowPanel/ButtonClose");
			Assert.False(Shown("HeroWindowPanel") || TimeManager.Instance.Stopped);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void G11_ArrowsTheScreenEdgeAndMiddleDragScrollWithinTheMap()
		{
			var game = GuildKit.Start();
			var camera = Camera.main.transform;
			game.Run("down RightArrow", "wait 0.48", "up RightArrow");
			// 0.48 seconds of the right arrow moves the camera to x 10. A further second is
			// clamped below the map's right limit of 20 - 20/3.
			Assert.Equal(10, camera.position.x, 3);
			game.Run("down RightArrow", "wait 1", "up RightArrow");
			Assert.InRange(camera.position.x, 13, 20 - 20 / 3f);
			var x = camera.position.x;
			// Holding the mouse 2 pixels from the left edge for a second scrolls 10 to the left.
			// Moving the mouse back to the middle stops it.
			game.Run("mouse 2 300", "wait 1", "mouse 400 300", "wait 0.02");
			Assert.Equal(x - 10, camera.position.x, 3);
			game.Run("down Mouse2", "mouse 380 320", "wait 0.02", "up Mouse2");
			// Dragging with the middle button moves the camera against the mouse: the 20-pixel
			// move left and up shifts it +4.5 on x and -4.5 on y.
			Assert.Equal(new Vector3(x - 10 + 4.5f, -4.5f, -10), camera.position);
			game.Run("mouse 400 0", "wait 1", "mouse 400 300");
			// At y 0, the screen's bottom in Unity, the view scrolls down for a second but stays
			// above the map's lower limit of -10.
			Assert.InRange(camera.position.y, -10, -9.8f);
		}
	}
}
