// The cave game's scenes "title", "main" and "sleep", built in code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// Holds the builders for the cave game's scenes. Register hands them to EngineLoop, and each
	/// builder creates its objects and UI through SceneKit, then wires the components into each
	/// other's fields. EngineLoop.LoadNow calls Awake only after a builder returns, so every field
	/// set here is already in place when the components wake.
	/// </summary>
	public static class CaveScenes
	{
		public static void Register()
		{
			// A later registration under the same name would replace the builder. Game.Start calls
			// this before it loads its first scene.
			EngineLoop.RegisterScene("title", Title);
			EngineLoop.RegisterScene("main", Cave);
			EngineLoop.RegisterScene("sleep", Sleep);
		}

		static void Title()
		{
			MainCamera();
			var canvas = Ui("Canvas").transform;
			var title = canvas.gameObject.Add<TitleCanvasHandler>();
			title.Logo = Ui("Logo", canvas, 400, 400, 300, 100);
			title.Logo.Add<Image>().sprite = Blank("Logo");
			title.MainMenu = Ui("MainMenu", canvas);
			// The caption is left null, so each button's text is its own name.
			Button("NewGame", title.MainMenu.transform, title.NewGame, null, 400, 320);
			Button("Exit", title.MainMenu.transform, title.Exit, null, 400, 280);
			title.Transition = Transition(canvas);
		}

		static void Cave()
		{
			// Objects under this holder are inactive in the hierarchy, so they get no Awake, Start
			// or Update and serve only as templates.
			var prefabs = PrefabHolder();
			var camera = MainCamera().gameObject.Add<CameraController>();
			camera.Background = Obj("Background");
			camera.Background.Add<SpriteRenderer>().sprite = Blank("Background");
			var music = Obj("Music");
			music.Add<AudioSource>().playOnAwake = false;
			music.Add<MusicPlayer>().Soundtrack = new[] { Clip("Track0", 3), Clip("Track1", 4), Clip("Track2", 5) };

			// This one SimpleAttack component is handed to every hero built below and to the
			// player.
			var simple = Obj("SimpleAttack", prefabs).Add<SimpleAttack>();
			var arrow = Obj("Arrow", prefabs);
			arrow.Add<Bullet>();
			var fireball = Obj("Fireball", prefabs);
			fireball.Add<Bullet>();
			fireball.Add<Renderer>();
			fireball.Add<LightningBolt>();
			// Hero(name, ..., attack range, then the bottom of the HP, damage, armour, HP regen and armour regen ranges).
			var world = Obj("World").Add<World>();
			// Traced through Hero, the knight gets attack range 1, HP 30 to 40, damage 6 to 9,
			// armour 2 to 5, HP regen 1 to 3 and armour regen 0 to 2.
			world.KnightHeroPrefabs = new[] { Hero<CpuKnightActor>("Knight", prefabs, simple, 1, 30, 6, 2, 1, 0) };
			world.ArcherHeroPrefabs = new[] { Hero<CpuArcherActor>("Archer", prefabs, simple, 5, 20, 5, 0, 1, 0) };
			world.MageHeroPrefabs = new[] { Hero<CpuMageActor>("Mage", prefabs, simple, 4, 20, 6, 1, 0, 1) };
			world.MageHeroPrefabs[0].GetComponent<CpuMageActor>().FlameAttack = true;
			world.NamedHeroPrefabs = new[]
			{
				Hero<CpuPeasantActor>("Talbot", prefabs, simple, 1, 20, 5, 0, 1, 0),
				Hero<CpuArcherActor>("Hood", prefabs, simple, 5, 25, 6, 1, 1, 0),
				Hero<CpuKnightActor>("Morion", prefabs, simple, 1, 40, 7, 4, 1, 1),
				Hero<CpuMageActor>("Ancel", prefabs, simple, 4, 25, 7, 2, 1, 1),
				Hero<CpuKnightActor>("Eng", prefabs, simple, 1, 45, 8, 5, 2, 1),
			};
			// Array order sets the enum value: Talbot gets (Heroes)1 and Eng gets (Heroes)5.
			for (var i = 0; i < world.NamedHeroPrefabs.Length; i++) world.NamedHeroPrefabs[i].GetComponent<CpuActor>().Hero = (Heroes)(i + 1);
			// Index 3 is Ancel, the named mage.
			world.NamedHeroPrefabs[3].GetComponent<CpuMageActor>().FlameAttack = true;
			// These loops run after the last Hero call, so the named archer and mage already sit
			// under the holder when the arrow and fireball are handed out.
			foreach (var archer in prefabs.GetComponentsInChildren<CpuArcherActor>()) archer.ArrowPrefab = arrow;
			foreach (var mage in prefabs.GetComponentsInChildren<CpuMageActor>()) mage.FireballPrefab = fireball;
			var lever = Obj("Lever", prefabs).Add<Lever>();
			lever.Image = lever.gameObject.Add<SpriteRenderer>();
			lever.Sprites = Enumerable.Range(0, 9).Select(i => Blank("Lever" + i)).ToArray();
			world.LeverPrefab = lever.gameObject;
			world.WallPrefab = Obj("Wall", prefabs);
			world.WallPrefab.Add<SpriteRenderer>();
			world.TerrainObject = Obj("Terrain");
			world.TerrainSprites = Enumerable.Range(0, 16).Select(i => Blank("Tile" + i)).ToArray();

			// One PlayerActor, a child of the World object, is referenced by both the world and
			// the camera controller.
			var player = world.Player = camera.Player = Obj("Player", world.transform).Add<PlayerActor>();
			player.World = world;
			player.LeftLegs = Enumerable.Range(0, 4).Select(i => Obj("LeftLeg" + i, player.transform)).ToArray();
			player.RightLegs = Enumerable.Range(0, 4).Select(i => Obj("RightLeg" + i, player.transform)).ToArray();
			player.AudioSource = player.gameObject.Add<AudioSource>();
			player.AudioSource.playOnAwake = false;
			player.AttackClip = Clip("Bite");
			player.SimpleAttack = simple;

			var hud = Ui("HUD").transform;
			var handler = hud.gameObject.Add<HudCanvasHandler>();
			handler.World = world;
			foreach (ActionEnum action in Enum.GetValues(typeof(ActionEnum)))
			{
				// Buttons sit in a row ordered by enum value, at x = 70 + 110 * value: 70, 180,
				// 290 and so on. The click listener is added below, once the ActionButtonHandler
				// exists.
				var button = Button(action.ToString(), hud, null, null, 70 + 110 * (int)action, 20);
				var actionHandler = button.gameObject.Add<ActionButtonHandler>();
				actionHandler.Hud = handler;
				actionHandler.Action = action;
				button.onClick.AddListener(actionHandler.Handler);
			}
			Button("Skills", hud, handler.OpenSkillModal, null, 740, 20);
			// Each SkillWindow call makes its own SkillSlot template under this scene's holder.
			var modal = handler.SkillModal = SkillWindow("SkillModal", hud, prefabs);
			modal.HudCanvas = handler;
			Button("Close", modal.transform, () => handler.CloseModal(modal.gameObject), null, 400, 100);

			// The minimap starts inactive, and its collider is sized to the 256 by 256 panel.
			var map = Inactive(Ui("Minimap", hud, 400, 300, 256, 256));
			world.Minimap = map.Add<MinimapHandler>();
			world.Minimap.MinimapContent = Ui("Content", map.transform, 0, 0, 256, 256).Add<Image>();
			world.Minimap.Player = player;
			map.Add<DragTransform>();
			map.Add<BoxCollider2D>().size = new Vector2(256, 256);
			var messager = Inactive(Ui("Messager", hud, 400, 500, 600, 60));
			world.Messager = messager.Add<MessagerHandler>();
			world.Messager.Background = messager.Add<Image>();
			world.Messager.Text = Label("Text", messager.transform);
			world.Transition = Transition(hud);
		}

		static void Sleep()
		{
			var prefabs = PrefabHolder();
			MainCamera();
			var sleep = Obj("SleepHandler").Add<SleepHandler>();
			sleep.Background = Obj("Background");
			sleep.Background.Add<SpriteRenderer>().sprite = Blank("Dream");
			var canvas = Ui("Canvas").transform;
			var window = Ui("DialogWindow", canvas);
			var dialog = sleep.DialogWindow = window.Add<DialogHandler>();
			dialog.SleepHandler = sleep;
			dialog.Scroll = window.Add<ScrollRect>();
			dialog.Text = Label("Text", window.transform, "", 400, 400);
			// The lambda's parameter i is fresh for each answer, so the three buttons select
			// answers 0, 1 and 2. The formula y = 150 - 40 * i places them at 150, 110 and 70.
			dialog.Answers = Enumerable.Range(0, 3).Select(i =>
			{
				var answer = Ui("Answer" + i, window.transform, 400, 150 - 40 * i, 600, 30);
				answer.Add<Button>().onClick.AddListener(() => dialog.SelectAnswer(i));
				answer.Add<AudioSource>().playOnAwake = false;
				answer.GetComponent<AudioSource>().clip = Clip("Answer" + i);
				// The Answers array holds each answer's Text, which shares its object with the
				// Button and the AudioSource.
				return answer.Add<Text>();
			}).ToArray();
			var skills = sleep.SkillWindow = SkillWindow("SkillWindow", canvas, prefabs);
			Button("Close", skills.transform, skills.Close, null, 400, 100);
		}

		static TransitionHandler Transition(Transform parent)
		{
			// A black Image 800 by 600 pixels, centred at (400, 300).
			var go = Ui("Transition", parent, 400, 300, 800, 600);
			var transition = go.Add<TransitionHandler>();
			transition.Cloak = go.Add<Image>();
			transition.Cloak.color = Color.black;
			return transition;
		}

		/// <summary>A hero prefab: limbs named after its GameObject fields, a collider, stat ranges and the attack.</summary>
		static GameObject Hero<T>(string name, Transform prefabs, SimpleAttack attack, float range, int hp, int damage, int armor, int hpRegen, int armorRegen) where T : CpuActor
		{
			var go = Obj(name, prefabs);
			go.Add<BoxCollider>();
			var hero = go.Add<T>();
			// Every public GameObject field of T, inherited ones included, whose name doesn't end
			// in Prefab gets a new empty child named after the field. Fields ending in Prefab are
			// left to the caller, as Cave does with ArrowPrefab and FireballPrefab.
			foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject) && !f.Name.EndsWith("Prefab")))
				field.SetValue(hero, Obj(field.Name, go.transform));
			hero.SimpleAttack = attack;
			hero.AttackRange = range;
			hero.MinHP = hp;
			// Each maximum is the minimum plus a fixed spread: 10 for HP, 3 for damage and armour,
			// and 2 for both regens.
			hero.MaxHP = hp + 10;
			hero.MinDamage = damage;
			hero.MaxDamage = damage + 3;
			hero.MinSP = armor;
			hero.MaxSP = armor + 3;
			hero.MinHPReg = hpRegen;
			hero.MaxHPReg = hpRegen + 2;
			hero.MinSPReg = armorRegen;
			hero.MaxSPReg = armorRegen + 2;
			return go;
		}

		/// <summary>The skill window of "main" and "sleep" (inactive): a placeholder per skill, the slot prefab, the tooltip.</summary>
		static SkillWindowHandler SkillWindow(string name, Transform parent, Transform prefabs)
		{
			var window = Inactive(Ui(name, parent));
			// A 60 by 60 slot template with a matching collider, kept under the inactive holder.
			// Each placeholder receives it as SkillSlotPrefab.
			var slot = Ui("SkillSlot", prefabs, 0, 0, 60, 60).Add<SkillSlot>();
			slot.IconImage = slot.gameObject.Add<Image>();
			slot.LevelLabel = Label("Level", slot.transform, "", 0, -40);
			slot.gameObject.Add<Button>().onClick.AddListener(slot.Up);
			slot.gameObject.Add<BoxCollider2D>().size = new Vector2(60, 60);
			// One blank icon per SkillEnum name, in declaration order. The same array is shared by
			// every placeholder.
			var icons = Enum.GetNames(typeof(SkillEnum)).Select(Blank).ToArray();
			foreach (SkillEnum skill in Enum.GetValues(typeof(SkillEnum)))
			{
				// Placeholders run in a row at y 300, with x = 120 + 80 * value: 120, 200, 280 and
				// so on.
				var placeholder = Ui(skill.ToString(), window.transform, 120 + 80 * (int)skill, 300, 60, 60).Add<SkillSlotPlaceholder>();
				placeholder.Skill = skill;
				placeholder.SkillSlotPrefab = slot.gameObject;
				placeholder.SkillIcons = icons;
			}
			// The tooltip starts inactive inside the window.
			var tip = Inactive(Ui("Tooltip", window.transform, 400, 200, 400, 100));
			var tooltip = tip.Add<Tooltip>();
			tooltip.SkillNameLabel = Label("Name", tip.transform);
			tooltip.SkillDescriptionLabel = Label("Description", tip.transform, "", 0, -30);
			var handler = window.Add<SkillWindowHandler>();
			handler.Tooltip = tooltip;
			return handler;
		}
	}
}
