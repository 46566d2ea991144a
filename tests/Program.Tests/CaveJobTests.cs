/*
 * End-to-end tests that drive the cave game through TestKit commands (press, click, wait, screen)
 * and assert on scene objects, Account fields and the printed screen. Cave resets the static state
 * that scenes share and starts a scene from a seed. It looks up the live World, player and first
 * CpuActor again on every read, so it follows scene reloads. It stages exact positions by editing
 * the pass matrix and actor fields directly.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
	/// <summary>The cave game's static state reset, its scenes started, and actors put on chosen cells.</summary>
	static class Cave
	{
		/// <summary>
		/// Stage is stored as Account.CurrentStage, and Morion is always added to the killed set
		/// next to any heroes passed in. The 0.02 s wait lets the scene's start-up run before the
		/// caller looks at it.
		/// </summary>
		public static Game Start(string scene, int seed = 1, int stage = 0, params Heroes[] killed)
		{
			// A saved matrix survives a reload of main (see
			// CaveRoomsAndTheHiddenRoomAreCarvedAndJoined), so it is cleared to keep a test out of
			// the previous test's cave.
			Account.PassMatrix = null;
			Account.Exp = Account.ApproachCount = 0;
			Account.CurrentStage = stage;
			Account.Skills.Clear();
			Account.KilledHeroes = new HashSet<Heroes>(killed.Concat(new[] { Heroes.Morion }));
			World.ShowStats = World.IsSleep = false;
			var game = TestKit.Start(scene, seed);
			game.Run("wait 0.02");
			return game;
		}

		/// <summary>
		/// Talbot is whichever CpuActor is found first, so it is unambiguous only while one hero
		/// exists.
		/// </summary>
		public static World World { get { return Object.FindObjectOfType<World>(); } }
		public static PlayerActor Player { get { return World.Player; } }
		public static Vector3 P { get { return Player.Cell; } }
		public static CpuActor Talbot { get { return Object.FindObjectOfType<CpuActor>(); } }
		public static string Scene { get { return SceneManager.GetActiveScene().name; } }

		/// <summary>
		/// The matrix is indexed [x][y]; the tests use 0 for a cell actors can enter and 1 for one
		/// that blocks them.
		/// </summary>
		public static void Floor(Vector3 cell, int value = 0) { World.PassMatrix[(int)cell.x][(int)cell.y] = value; }

		/// <summary>Puts an actor on a floor cell, with no regeneration so its HP stays as set.</summary>
		public static T Put<T>(T actor, Vector3 cell, int hp = 100) where T : Actor
		{
			// Both Cell and transform.position are set because MoveActor can leave them apart.
			Floor(cell);
			actor.Cell = cell;
			actor.transform.position = cell;
			actor.HitPoints = actor.CurrentHitPoints = hp;
			actor.HitPointsRegen = actor.CurrentArmor = actor.Armor = 0;
			return actor;
		}

		/// <summary>
		/// The copy keeps its world position under the World object, and the prefab must carry a
		/// CpuActor.
		/// </summary>
		public static CpuActor Spawn(GameObject prefab, Vector3 cell, int hp = 100)
		{
			var go = Object.Instantiate(prefab);
			go.transform.SetParent(World.transform, true);
			return Put(go.GetComponent<CpuActor>(), cell, hp);
		}

		public static string[] Answers() { return Object.FindObjectOfType<DialogHandler>().Answers.Select(a => a.text).ToArray(); }
	}

	public class CaveJobTests
	{
		static readonly Vector3 right = Vector3.right, left = Vector3.left, up = Vector3.up;

		/// <summary>
		/// Waits add up: NewGame is hidden at 3 s and shown at 6.4 s, and after it is clicked main
		/// loads between 3 and 3.2 s later.
		/// </summary>
		[Fact]
		public void S1_TitleFadesToTheMenuAndNewGameOpensTheCave()
		{
			var game = Cave.Start("title");
			Assert.DoesNotContain("NewGame", game.Run("wait 3", "screen"));
			Assert.Contains("Canvas/MainMenu/NewGame/Text: NewGame", game.Run("wait 3.4", "screen"));
			game.Run("click NewGame", "wait 3");
			Assert.Equal("title", Cave.Scene);
			game.Run("wait 0.2");
			Assert.Equal("main", Cave.Scene);
			game = Cave.Start("title");
			game.Run("wait 6.4", "click Exit");
			Assert.True(game.Finished);
		}

		/// <summary>
		/// Seed 2 puts the player at (32, 32) and the levers 2 below, level with and 2 above
		/// SpecRoom, and gives Talbot 20 to 29 HP. Stage 3, with Hood, Ancel and Eng killed, spawns
		/// three or four knights.
		/// </summary>
		[Fact]
		public void S2_CaveStartBuildsTheCaveAndSpawnsTheStageHeroes()
		{
			var game = Cave.Start("main", 2);
			var world = Cave.World;
			Assert.Equal(new Vector3(32, 32), Cave.P);
			Assert.Equal(new[] { -2f, 0, 2 }, Object.FindObjectsOfType<Lever>().Select(l => l.transform.position.y - Account.SpecRoom.y));
			Assert.True(world.TerrainObject.transform.childCount > 500);
			Assert.Equal(Color.black, world.Minimap.MinimapContent.sprite.texture.GetPixel(0, 255));
			var talbot = Cave.Talbot;
			Assert.Equal(Heroes.Talbot, talbot.Hero);
			Assert.InRange(talbot.HitPoints, 20, 29);
			Assert.InRange(talbot.HitPointsRegen, 1, 2);
			Assert.Contains("Паучье чутьё: какая-то возня у входа в пещеру.", game.Run("wait 3.2", "screen"));

			Cave.Start("main", 2, 3, Heroes.Hood, Heroes.Ancel, Heroes.Eng);
			var heroes = Object.FindObjectsOfType<CpuActor>();
			Assert.InRange(heroes.Length, 3, 4);
			Assert.All(heroes, h => Assert.IsType<CpuKnightActor>(h));
		}

		[Fact]
		public void S3_ArrowKeysMoveOrAttackAndEachIsATurn()
		{
			var game = Cave.Start("main");
			var start = Cave.P;
			game.Run("press LeftArrow");
			Assert.Equal(start + left, Cave.P);
			Cave.Floor(Cave.P + up, 1);
			game.Run("press UpArrow");
			Assert.Equal(start + left, Cave.P);
			var talbot = Cave.Put(Cave.Talbot, Cave.P + right, 50);
			// The attack shifts the player's sprite 0.3 of a cell toward Talbot, but the damage
			// lands later: Talbot still has 50 HP at 0.1 s and 41 or 42 after 0.5 s more.
			game.Run("press RightArrow", "wait 0.1");
			Assert.Equal(start + left, Cave.P);
			Assert.Equal(Cave.P + right * 0.3f, Cave.Player.transform.position);
			Assert.Equal(50, talbot.CurrentHitPoints);
			game.Run("wait 0.5");
			Assert.InRange(talbot.CurrentHitPoints, 41, 42);
		}

		/// <summary>
		/// The wall on the left makes each LeftArrow a turn in which only heroes move. Talbot steps
		/// to the one opened cell (2, 2) and regenerates from 10 to 12, the archer holds its place
		/// and fires one Bullet, and the distant knight moves at most one cell.
		/// </summary>
		[Fact]
		public void S4_HeroesChaseAttackWanderAndRegenerate()
		{
			var game = Cave.Start("main");
			Cave.Floor(Cave.P + left, 1);
			var talbot = Cave.Put(Cave.Talbot, Cave.P + new Vector3(3, 2), 10);
			talbot.HitPoints = 20;
			talbot.HitPointsRegen = 2;
			Cave.Floor(Cave.P + new Vector3(2, 2));
			var archer = Cave.Spawn(Cave.World.ArcherHeroPrefabs[0], Cave.P + new Vector3(0, -4));
			var far = Cave.Spawn(Cave.World.KnightHeroPrefabs[0], Cave.P + new Vector3(0, 20));
			game.Run("press LeftArrow");
			Assert.Equal(Cave.P + new Vector3(2, 2), talbot.Cell);
			Assert.Equal(12, talbot.CurrentHitPoints);
			Assert.Equal(Cave.P + new Vector3(0, -4), archer.Cell);
			Assert.True((far.Cell - (Cave.P + new Vector3(0, 20))).magnitude <= 1);
			Assert.Single(Object.FindObjectsOfType<Bullet>());
			Cave.Put(talbot, Cave.P + right);
			game.Run("wait 0.02", "press LeftArrow");
			Assert.Single(Object.FindObjectsOfType<SimpleAttack>());
			game.Run("wait 0.6");
			Assert.True(Cave.Player.CurrentHitPoints < 100);
			Assert.Empty(Object.FindObjectsOfType<Bullet>());
		}

		/// <summary>
		/// Eleven turns pass against the wall first. HP is then reset to 1 so the single blow
		/// kills, after which the destroyed object converts to false.
		/// </summary>
		[Fact]
		public void S5_KillsCountAndTheLevelEndsInTheDream()
		{
			var game = Cave.Start("main");
			Cave.Floor(Cave.P + left, 1);
			var talbot = Cave.Put(Cave.Talbot, Cave.P + right, 1);
			for (var i = 0; i < 11; i++) game.Run("press LeftArrow", "wait 0.02");
			talbot.CurrentHitPoints = 1;
			var output = game.Run("press RightArrow", "wait 0.6", "screen");
			Assert.False(talbot);
			Assert.Equal(1, Account.Exp);
			Assert.Contains(Heroes.Talbot, Account.KilledHeroes);
			Assert.Contains("HUD/Messager/Text: Все негодяи мертвы.", output);
			game.Run("wait 3.2");
			Assert.Equal("sleep", Cave.Scene);
		}

		/// <summary>
		/// Damage 50 makes one hit fatal at 1 HP, whether it comes from an adjacent knight or from
		/// an archer three cells away.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void S6_PlayerDeathFadesToTheTitle(bool archer)
		{
			var game = Cave.Start("main");
			Cave.Floor(Cave.P + left, 1);
			var world = Cave.World;
			var hero = Cave.Spawn(archer ? world.ArcherHeroPrefabs[0] : world.KnightHeroPrefabs[0], Cave.P + right * (archer ? 3 : 1));
			hero.Damage = 50;
			Cave.Player.CurrentHitPoints = 1;
			game.Run("press LeftArrow", "wait 0.6");
			Assert.True(Cave.Player.CurrentHitPoints <= 0);
			game.Run("wait 3.2");
			Assert.Equal("title", Cave.Scene);
		}

		/// <summary>
		/// Only lever 0 differs from its target, so one turn opens the hatch. The step turns the
		/// lever but leaves the player on its own cell.
		/// </summary>
		[Fact]
		public void S7_SteppingOnALeverTurnsItAndTheMatchOpensTheHatch()
		{
			var game = Cave.Start("main");
			Account.Levers = new[] { 0, 2, 1 };
			Account.TargetLevers = new[] { 1, 2, 1 };
			var cell = Cave.Put(Cave.Player, Account.LeverPositions[0] + left).Cell;
			var output = game.Run("press RightArrow", "screen");
			Assert.Equal(cell, Cave.P);
			Assert.Equal("Lever1", Object.FindObjectsOfType<Lever>()[0].Image.sprite.name);
			Assert.Contains("Массивныю люк в полу задрожал и открылся.", output);
		}

		/// <summary>
		/// Each cell covers 4 texture pixels, so cell (32, 32) is read at pixel (128, 128) and
		/// SpecRoom at four times its coordinates.
		/// </summary>
		[Fact]
		public void S8_TabShowsTheMinimapWhichCanBeDragged()
		{
			var game = Cave.Start("main");
			game.Run("down Tab", "wait 0.04");
			var map = Cave.World.Minimap;
			Assert.True(map.gameObject.activeSelf);
			var texture = map.MinimapContent.sprite.texture;
			Assert.Equal(Color.green, texture.GetPixel(32 * 4, 32 * 4));
			Assert.Equal(Color.green, texture.GetPixel((int)Account.SpecRoom.x * 4, (int)Account.SpecRoom.y * 4));
			Assert.Equal(Color.black, texture.GetPixel(0, 255));
			Assert.Equal(0, texture.GetPixel(33 * 4, 32 * 4).a); // open cells stay clear
			// While Mouse0 is held the map follows the cursor to (500, 350); after release it
			// ignores the move to (300, 200) until OnPointerDown is called again.
			game.Run("mouse 400 300", "down Mouse0", "mouse 500 350", "wait 0.04", "up Mouse0", "mouse 300 200", "wait 0.04");
			Assert.Equal(new Vector3(500, 350), map.transform.position);
			map.GetComponent<DragTransform>().OnPointerDown(new PointerEventData());
			game.Run("wait 0.04");
			Assert.Equal(new Vector3(300, 200), map.transform.position);
			game.Run("up Tab");
			Assert.False(map.gameObject.activeSelf);
		}

		/// <summary>
		/// Catch fails on Talbot two cells away or adjacent at 11 HP, and succeeds when Talbot is
		/// adjacent at 10 HP. The first failure clears the action; the success removes Talbot and
		/// heals the player from 30 to 100.
		/// </summary>
		[Fact]
		public void S9_HudActionsAndCatchingAWeakNeighbour()
		{
			var game = Cave.Start("main");
			var player = Cave.Player;
			game.Run("click DestroyerMode");
			Assert.True(player.DestroyerMode);
			game.Run("click HunterMode", "click Web");
			Assert.False(player.DestroyerMode);
			Assert.Equal(ActionEnum.Web, player.Action);
			game.Run("click Infect", "click Call");
			Assert.Equal(ActionEnum.Infect, player.Action);
			player.CurrentHitPoints = 30;
			var talbot = Cave.Put(Cave.Talbot, Cave.P + up * 2, 10);
			game.Run("click Catch", "click Talbot(Clone)");
			Assert.True(talbot);
			Assert.Null(player.Action);
			Cave.Put(talbot, Cave.P + up, 11);
			game.Run("click Catch", "click Talbot(Clone)");
			Assert.True(talbot);
			talbot.CurrentHitPoints = 10;
			game.Run("click Catch", "click Talbot(Clone)");
			Assert.False(talbot);
			Assert.Equal(100, player.CurrentHitPoints);
		}

		/// <summary>
		/// Opening Skills heals the player to full and sets timeScale to 0; Close restores it to 1
		/// and destroys the window.
		/// </summary>
		[Fact]
		public void S10_SkillModalHealsAndPauses()
		{
			var game = Cave.Start("main");
			Cave.Player.CurrentHitPoints = 20;
			game.Run("click Skills");
			Assert.Equal(100, Cave.Player.CurrentHitPoints);
			Assert.Equal(0, Time.timeScale);
			Assert.Contains("HUD/SkillModal/SkillSlot(Clone)/Level: 0/5", game.Run("screen"));
			game.Run("down Tab", "mouse 400 400", "wait 0.04", "up Tab"); // over the minimap, no slot
			Assert.Empty(EngineLoop.Errors);
			game.Run("click Close");
			Assert.Equal(1, Time.timeScale);
			Assert.False(World.IsSleep);
			Assert.Null(Object.FindObjectOfType<SkillWindowHandler>());
		}

		/// <summary>
		/// Each click appends the answer plus a blank line to the dialog text. The final page holds
		/// one answer, and clicking it swaps the dialog for the skill window.
		/// </summary>
		[Fact]
		public void S11_DreamDialogAppendsAnswersAndExitsToSkills()
		{
			var game = Cave.Start("sleep");
			Assert.Equal("Дурно выглядишь. Что это был за сон?", Cave.Answers()[2]);
			game.Run("click Answer2");
			var text = Object.FindObjectOfType<DialogHandler>().Text.text;
			Assert.Contains("Дурно выглядишь. Что это был за сон?\n\n", text);
			Assert.Equal("Почему ты пошел в пещеру один? ", Cave.Answers()[0]);
			game.Run("click Answer1", "click Answer0");
			Assert.Equal(new[] { "Конец", "", "" }, Cave.Answers());
			text = Object.FindObjectOfType<DialogHandler>().Text.text;
			game.Run("click Answer1"); // a blank slot does nothing
			Assert.Equal(text, Object.FindObjectOfType<DialogHandler>().Text.text);
			Assert.Empty(EngineLoop.Errors);
			game.Run("click Answer0");
			Assert.NotNull(Object.FindObjectOfType<SkillWindowHandler>());
			Assert.Null(Object.FindObjectOfType<DialogHandler>());
		}

		/// <summary>
		/// Clicking #1 levels slots[0], so '#n' counts slots from 1. Slot 2's icon stays dimmed
		/// until slot 1 is learnt, and Close starts stage 1 with 150 HP and 15 damage.
		/// </summary>
		[Fact]
		public void S12_SkillsLevelUpShowTooltipsAndCloseBackToTheCave()
		{
			var game = Cave.Start("sleep");
			Account.Exp = 1;
			Object.FindObjectOfType<SleepHandler>().OpenSkills();
			var output = game.Run("wait 0.04", "hover SkillSlot(Clone)#2", "wait 0.04", "screen");
			Assert.Contains("Canvas/SkillWindow/Tooltip/Name: Ярость стаи", output);
			var slots = Object.FindObjectsOfType<SkillSlot>();
			Assert.Equal(new Color(0, 0, 0, 0.5f), slots[1].IconImage.color);
			game.Run("click SkillSlot(Clone)#1", "wait 0.04");
			Assert.Equal("1/5", slots[0].LevelLabel.text);
			Assert.Equal(0, Account.Exp);
			Assert.Equal(Color.white, slots[1].IconImage.color);
			game.Run("click Close", "wait 0.04");
			Assert.Equal(1, Account.CurrentStage);
			Assert.Equal(150, Cave.Player.HitPoints);
			Assert.Equal(15, Cave.Player.Damage);
		}

		/// <summary>
		/// Labels appear only after 3.2 s, at fixed screen points for the player's HP and Exp.
		/// </summary>
		[Fact]
		public void S13_StatLabelsShowOverTheActors()
		{
			var game = Cave.Start("main");
			Assert.DoesNotContain("HP", game.Run("screen"));
			Cave.Talbot.Armor = Cave.Talbot.CurrentArmor = 3;
			var output = game.Run("wait 3.2", "screen");
			Assert.Contains("label (400, 230): 100HP", output);
			Assert.Contains("label (350, 230): 0Exp", output);
			Assert.Contains(Cave.Talbot.CurrentHitPoints + "HP", output);
			Assert.Contains("3 шитов", output);
		}

		[Fact]
		public void S14_MusicCameraBackgroundAndBoltSeeds()
		{
			var game = Cave.Start("main");
			var music = GameObject.Find("Music").GetComponent<AudioSource>();
			var first = music.clip;
			// The invariant culture keeps a dot as the decimal separator in the wait command.
			game.Run("wait " + (first.length + 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.True(music.isPlaying);
			Assert.Contains(music.clip, GameObject.Find("Music").GetComponent<MusicPlayer>().Soundtrack);
			Cave.Player.Cell = Cave.Player.transform.position = new Vector3(45, 22);
			game.Run("wait 1");
			var camera = Camera.main.transform.position;
			Assert.True(camera.x > 33 && camera.y < 31);
			var background = GameObject.Find("Background").transform.position;
			// The background snaps to multiples of 8 using banker's rounding: for example, camera
			// x 41.3 gives 5.16, which rounds to 5, so the background x is 40.
			Assert.Equal(new Vector3(Mathf.RoundToInt(camera.x / 8) * 8, Mathf.RoundToInt(camera.y / 8) * 8), background);
			var fireball = Cave.World.MageHeroPrefabs[0].GetComponent<CpuMageActor>().FireballPrefab;
			var bolts = new[] { Object.Instantiate(fireball), Object.Instantiate(fireball) };
			game.Run("wait 0.02");
			// Two fireballs made in the same frame must still get different _StartSeed values.
			var seeds = bolts.Select(b => b.GetComponent<Renderer>().material.GetFloat("_StartSeed")).ToArray();
			Assert.NotEqual(seeds[0], seeds[1]);
		}
	}
}
