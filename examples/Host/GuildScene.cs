// The guild game's scene "guild", built in code.
using System;
using Assets.Scripts;
using Assets.Scripts.Contracts;
using Assets.Scripts.Guild;
using Assets.Scripts.Locations;
using Assets.Scripts.Notifications;
using Assets.Scripts.Quests;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// Builds the guild scene: a scrolling camera, the map and guild sprites, and an inactive
	/// holder of prefabs. It also makes one Location per table entry, the manager objects and a
	/// full-screen canvas of windows whose buttons are bound to manager and window methods.
	/// EngineLoop.LoadNow wakes the components only after Build returns, so every field set here is
	/// in place by then.
	/// </summary>
	public static class GuildScene
	{
		/// <summary>The locations the scripts name, spread over the 40 x 30 map around the guild at (0, 0).</summary>
		static readonly Tuple<string, float, float>[] Locations =
		{
			Tuple.Create("Барбаим", 3f, 2f), Tuple.Create("ФелримФермер", -3f, 2f), Tuple.Create("Арнсбаим", 6f, -3f),
			Tuple.Create("Сангуин", 3f, -2f), Tuple.Create("Сарим", -3f, -2f), Tuple.Create("Трондхейм", -6f, 4f),
			Tuple.Create("Пропавший караван", 9f, 6f), Tuple.Create("Нормахт", -9f, -6f), Tuple.Create("Поместье Селту", 0f, 4f),
			Tuple.Create("Под оком Всевышнего", 0f, -4f), Tuple.Create("Инса", -12f, 0f), Tuple.Create("Лагерь браконьеров", 8f, 0f),
			Tuple.Create("Поместье Грумов", -8f, 8f), Tuple.Create("Ривас", 5f, 8f),
		};

		public static void Register() { EngineLoop.RegisterScene("guild", Build); }

		/// <summary>
		/// Each sprite is blank and named after its object. A square collider is added only for a
		/// positive size, and the tag only when one is given.
		/// </summary>
		static GameObject Sprite(string name, Transform parent, float x, float y, float collider = 0, string tag = null)
		{
			var go = Obj(name, parent, x, y);
			go.Add<SpriteRenderer>().sprite = Blank(name);
			if (collider > 0) go.Add<BoxCollider2D>().size = new Vector2(collider, collider);
			if (tag != null) go.tag = tag;
			return go;
		}

		static GameObject Panel(string name, Transform parent, bool active = true, float x = 0, float y = 0)
		{
			// A 300 by 200 panel with an Image, left active or inactive as asked.
			var go = Ui(name, parent, x, y, 300, 200);
			go.Add<Image>();
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// Each name gets a child with an empty Text at the parent's origin.
		/// </summary>
		static void Labels(Transform parent, params string[] names) { foreach (var n in names) Label(n, parent); }

		static ListController List(GameObject tab, GameObject item)
		{
			// The setup action fills ContentPanel and ListItemPrefab right after AddComponent,
			// well before any Awake.
			return tab.Add<ListController>(l => { l.ContentPanel = Ui("ListContent", tab.transform); l.ListItemPrefab = item; });
		}

		static void Build()
		{
			var camera = MainCamera();
			camera.gameObject.Add<CameraScroll>();
			// Passing 0 makes Sprite add no collider, so this 40 by 30 box is the map's only
			// collider.
			Sprite("Map", null, 0, 0, 0).Add<BoxCollider2D>().size = new Vector2(40, 30);
			// The guild gets a 2 by 2 collider and the Guild tag.
			var guild = Sprite("Guild", null, 0, 0, 2, "Guild").Add<Guild>();
			// An empty root object named Adventures.
			Obj("Adventures");

			// Prefabs: adventure, party, party panel, quest and storage list items.
			var prefabs = PrefabHolder();
			// The adventure template has a 1 by 1 collider and the Adventure tag.
			var adventure = Sprite("Adventure", prefabs, 0, 0, 1, "Adventure");
			adventure.Add<Adventure>();
			adventure.Add<Animation>();
			var party = Sprite("Party", prefabs, 0, 0, 0.5f, "Party");
			party.Add<Party>();
			// Parties move at speed 2 and take a 0.5 by 0.5 collider from Sprite.
			party.Add<PartyMovement>().Speed = 2;
			var panel = Ui("PanelParty", prefabs, 0, 0, 250, 90);
			panel.Add<Image>();
			var manager = panel.Add<PanelPartyManager>();
			Button("ButtonSelect", panel.transform, manager.SelectParty);
			Button("ButtonInfo", panel.transform, manager.ShowPartyInfo);
			// Four avatar slots at x = -90 + 60 * i: -90, -30, 30 and 90.
			for (var i = 0; i < 4; i++)
			{
				var avatar = Ui("Avatar" + i, panel.transform, -90 + 60 * i, 0, 50, 50);
				avatar.Add<HeroAvatar>();
				avatar.Add<HeroInfoOnClick>();
				// The selection image starts disabled, and the dead marker's object starts
				// inactive.
				Ui("ImageSelection", avatar.transform).Add<Image>().enabled = false;
				Ui("ImageHero", avatar.transform).Add<Image>();
				Inactive(Ui("ImageDead", avatar.transform)).Add<Image>();
				Labels(avatar.transform, "TextLevel", "TextName");
			}
			var questItem = Ui("QuestListItem", prefabs);
			questItem.Add<Image>();
			// The QuestListItem is added while the argument is evaluated, so its Click becomes the
			// button's listener in the same statement.
			questItem.Add<Button>().onClick.AddListener(questItem.Add<QuestListItem>().Click);
			Label("TextName", questItem.transform);
			var storageItem = Ui("StorageListItem", prefabs);
			var storage = storageItem.Add<StorageListItem>();
			Label("TextName", storageItem.transform);
			Button("ButtonSelect", storageItem.transform, storage.Select);
			Button("ButtonSell", storageItem.transform, storage.Sell);

			foreach (var l in Locations)
			{
				// Each location is a root object at its table coordinates, the first at (3, 2).
				// One string gives both its object name and Name, and it gets a child sprite named
				// Sprite.
				var location = Obj(l.Item1, null, l.Item2, l.Item3).Add<Location>();
				location.Name = l.Item1;
				location.AdventurePrefub = adventure;
				Sprite("Sprite", location.transform, 0, 0);
			}

			// Managers: Guild (above), TimeManager and QuestManager wake before GameManager.
			var time = Obj("TimeManager").Add<TimeManager>();
			time.DayDuration = 5;
			var quests = Obj("QuestManager").Add<QuestManager>();
			var game = Obj("GameManager").Add<GameManager>();
			Obj("LocationManager").Add<LocationManager>();
			Obj("Notifier").Add<Notifier>();
			Obj("ContractGenerator").Add<ContractGenerator>();
			Obj("AnimationManager").Add<AnimationManager>();

			// The canvas sits at the screen centre with the screen's size, which at 800 by 600
			// puts it at (400, 300).
			var canvas = Ui("Canvas", null, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
			canvas.Add<Canvas>();
			var c = canvas.transform;
			game.Camera = camera;
			// Gold and days labels sit at (-300, 280) and (300, 280) from the canvas centre,
			// mirrored left and right.
			game.GoldText = Label("GoldText", c, "", -300, 280);
			game.PanelPartyPrefub = panel;
			game.PartyPrefub = party;
			time.TextDays = Label("TextDays", c, "", 300, 280);

			var menu = Ui("MainMenu", c).Add<MainMenu>();
			menu.MainMenuPanel = Panel("MainMenuPanel", menu.transform);
			Label("TextResult", menu.MainMenuPanel.transform);
			Button("ButtonNewGame", menu.MainMenuPanel.transform, menu.StartNewGame);
			Button("ButtonExit", menu.MainMenuPanel.transform, menu.Exit);

			var info = Panel("AdventureInfo", c, false).Add<AdventureInfo>();
			Labels(info.transform, "TextHeader", "TextBody");
			Button("ButtonGo", info.transform, info.Go);
			Button("ButtonClose", info.transform, info.Hide);

			var step = Panel("QuestStepWindow", c, false);
			step.Add<QuestStepWindowManager>();
			Labels(step.transform, "TextHeader", "TextBody");
			// TextBackwashes sits inside its own PanelBackwashes child of the step window.
			Label("TextBackwashes", Ui("PanelBackwashes", step.transform).transform);
			for (var i = 0; i < 4; i++)
			{
				// A copy per iteration is needed because a for loop shares one i. Without n, every
				// closure would pass 4; with it, the buttons pass 0 to 3.
				var n = i;
				Button("Button" + i, step.transform, () => quests.TakeDecision(n));
			}

			var notifier = Ui("NotifierWindowVM", c).Add<NotifierWindowVM>();
			var note = Panel("NotifierWindow", notifier.transform, false);
			Labels(note.transform, "TextHeader", "TextBody");
			Button("Button3", note.transform, notifier.Accept);

			// The guild window starts inactive. Its tabs are created active beneath it, so they
			// show whenever the window does.
			var window = Panel("GuildWindow", c, false).Add<GuildWindow>();
			Button("ButtonClose", window.transform, window.Hide);
			var tabQuests = Ui("TabQuests", window.transform);
			var tq = tabQuests.Add<TabQuestsManager>();
			List(tabQuests, questItem);
			Labels(tabQuests.transform, "TextQuestName", "TextQuestDescription");
			Button("ButtonBuy", tabQuests.transform, tq.BuyQuest);
			Button("ButtonWhere", tabQuests.transform, tq.MoveToQuest);
			Button("ButtonStart", tabQuests.transform, tq.StartQuest);
			Button("ButtonActive", tabQuests.transform, tq.ShowActiveQuests);
			Button("ButtonOffered", tabQuests.transform, tq.ShowPotentialQuests);
			var tabParties = Ui("TabParties", window.transform);
			var parties = tabParties.Add<PartiesTab>();
			// The parties list reuses the PanelParty prefab as its item.
			List(tabParties, panel);
			Button("ButtonHire", tabParties.transform, parties.HireParty);
			var tabStorage = Ui("TabStorage", window.transform);
			tabStorage.Add<TabStorageManager>();
			List(tabStorage, storageItem);
			Labels(tabStorage.transform, "TextArtifactName", "TextArtifactDescription");
			var tabCemetery = Ui("TabCemetery", window.transform);
			tabCemetery.Add<CemeteryTab>();
			Label("TextDeadList", tabCemetery.transform);

			var heroWindow = Ui("HeroWindow", c).Add<HeroWindowManager>();
			var heroPanel = Panel("HeroWindowPanel", heroWindow.transform, false);
			Ui("ImageHero", heroPanel.transform).Add<Image>();
			Labels(heroPanel.transform, "NameText", "LevelText", "XpText", "HpText", "StrText", "DexText", "IntText", "GoldText", "EquipText");
			Button("ButtonClose", heroPanel.transform, heroWindow.Hide);

			var partyInfo = Panel("PartyInfo", c, false).Add<PartyInfoManager>();
			Labels(partyInfo.transform, "TextPartyName", "TextFameValue", "TextReputationValue", "TextInventory");
			// Four hero info panels, PanelHeroInfo0 to PanelHeroInfo3, each with an Image and four
			// labels.
			for (var i = 0; i < 4; i++)
			{
				var heroInfo = Ui("PanelHeroInfo" + i, partyInfo.transform);
				heroInfo.Add<HeroInfoManager>();
				Ui("Image", heroInfo.transform).Add<Image>();
				Labels(heroInfo.transform, "TextName", "TextLevel", "TextXP", "TextHP");
			}
			Button("ButtonClose", partyInfo.transform, partyInfo.Hide);
		}
	}
}
