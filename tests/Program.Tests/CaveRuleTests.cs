/*
 * Rule tests that call World, SkillSlot and SkillWindow methods directly once Cave.Start has
 * loaded a scene. They cover movement and levers, the private tile index (reached by reflection),
 * and cave carving checked by a breadth-first flood of the pass matrix. They also cover hero
 * turns, skill levelling, stage advance, dream answers and armour.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	public class CaveRuleTests
	{
		static readonly Vector3 right = Vector3.right, up = Vector3.up;

		/// <summary>
		/// A move onto another actor, onto a blocking cell or outside the 64 by 64 grid is refused,
		/// and a move onto a lever turns it without moving the actor. A plain move updates Cell
		/// only; passing true sets transform.position too.
		/// </summary>
		[Fact]
		public void MoveActorStopsAtActorsEdgesWallsAndLevers()
		{
			Cave.Start("main");
			var world = Cave.World;
			var player = Cave.Player;
			var p = Cave.P;
			var talbot = Cave.Put(Cave.Talbot, p + right);
			world.MoveActor(player, p + right);
			Cave.Floor(p + up, 1);
			world.MoveActor(player, p + up);
			Assert.Equal(p, player.Cell);
			foreach (var edge in new[] { new Vector3(-1, 5), new Vector3(64, 5), new Vector3(5, -1), new Vector3(5, 64) })
			{
				// Starts Talbot on the in-grid neighbour of each edge cell: for example, (64, 5)
				// gives (63, 5) and (5, -1) gives (5, 0).
				Cave.Put(talbot, edge + (edge.x < 0 ? right : edge.x > 63 ? -right : edge.y < 0 ? up : -up));
				var before = talbot.Cell;
				world.MoveActor(talbot, edge);
				Assert.Equal(before, talbot.Cell);
			}
			var levers = (int[])Account.Levers.Clone();
			Cave.Put(player, Account.LeverPositions[1] + right);
			world.MoveActor(player, Account.LeverPositions[1]);
			Assert.Equal(Account.LeverPositions[1] + right, player.Cell);
			Assert.Equal((levers[1] + 1) % 3, Account.Levers[1]);
			world.MoveActor(player, player.Cell + up);
			Assert.Equal(Account.LeverPositions[1] + right + up, player.Cell);
			Assert.Equal(Account.LeverPositions[1] + right, player.transform.position);
			world.MoveActor(player, player.Cell + up, true);
			Assert.Equal(player.Cell, player.transform.position);
		}

		/// <summary>
		/// Levers cycle 0, 1, 2, 0. Row one turns 2 to 0 and completes the match. Row three starts
		/// matched, but its step turns lever 2 to 2, so nothing opens.
		/// </summary>
		[Theory]
		[InlineData(new[] { 2, 0, 0 }, 0, new[] { 0, 0, 0 }, true)]
		[InlineData(new[] { 0, 0, 0 }, 1, new[] { 0, 1, 1 }, false)]
		[InlineData(new[] { 1, 1, 1 }, 2, new[] { 1, 1, 1 }, false)]
		public void LeverCyclesAndOpensTheHatchOnlyWhenAllMatch(int[] levers, int stepped, int[] targets, bool opens)
		{
			Cave.Start("main");
			Account.Levers = (int[])levers.Clone();
			Account.TargetLevers = targets;
			Cave.World.MoveActor(Cave.Player, Account.LeverPositions[stepped]);
			Assert.Equal((levers[stepped] + 1) % 3, Account.Levers[stepped]);
			Assert.Equal(opens, Cave.World.Messager.gameObject.activeSelf && Cave.World.Messager.Text.text.Contains("люк"));
		}

		/// <summary>
		/// A World with no scene gets a 64 by 64 matrix of fill, with the tested cell and each
		/// listed (x, y) pair set to 1. An isolated wall and one in solid rock both give 15, and
		/// the (0, 0) row puts some of the cell's neighbours off the grid.
		/// </summary>
		[Theory]
		[InlineData(1, new int[0], 10, 10, 15)]
		[InlineData(0, new int[0], 10, 10, 15)]
		[InlineData(0, new[] { 9, 10 }, 10, 10, 5)]
		[InlineData(0, new[] { 11, 11 }, 10, 10, 8)]
		[InlineData(0, new[] { 10, 9, 11, 10 }, 10, 10, 11)]
		[InlineData(0, new int[0], 0, 0, 7)]
		public void TileIndexMarksTheCornersThatTouchAWall(int fill, int[] walls, int x, int y, int expected)
		{
			var world = new GameObject("World").AddComponent<World>();
			world.PassMatrix = Enumerable.Range(0, 64).Select(i => Enumerable.Repeat(fill, 64).ToArray()).ToArray();
			world.PassMatrix[x][y] = 1;
			for (var i = 0; i < walls.Length; i += 2) world.PassMatrix[walls[i]][walls[i + 1]] = 1;
			Assert.Equal(expected, typeof(World).GetMethod("GetTileIndex", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(world, new object[] { x, y }));
		}

		/// <summary>
		/// Breadth-first search over 0 cells through side neighbours within 0..63. The start counts
		/// as reached even when it is a wall, and seen.Add keeps any cell from being queued twice.
		/// </summary>
		static HashSet<Vector3> Reachable(int[][] pass, Vector3 from)
		{
			var seen = new HashSet<Vector3> { from };
			var queue = new Queue<Vector3>(seen);
			while (queue.Count > 0)
			{
				var c = queue.Dequeue();
				foreach (var n in new[] { c + right, c - right, c + up, c - up })
					if (n.x >= 0 && n.y >= 0 && n.x < 64 && n.y < 64 && pass[(int)n.x][(int)n.y] == 0 && seen.Add(n)) queue.Enqueue(n);
			}
			return seen;
		}

		/// <summary>
		/// The 5 by 5 block at SpecRoom must be open and the four cells diagonally four away must
		/// be walls; the ring between them goes unchecked.
		/// </summary>
		static void AssertHiddenRoom(int[][] pass)
		{
			var room = Account.SpecRoom;
			for (var dx = -4; dx <= 4; dx++)
				for (var dy = -4; dy <= 4; dy++)
					if (System.Math.Abs(dx) <= 2 && System.Math.Abs(dy) <= 2) Assert.Equal(0, pass[(int)room.x + dx][(int)room.y + dy]);
					else if (System.Math.Abs(dx) == 4 && System.Math.Abs(dy) == 4) Assert.Equal(1, pass[(int)room.x + dx][(int)room.y + dy]);
		}

		/// <summary>
		/// Seed 4 gives 40 rooms sorted by distance from the origin, all reachable from (0, 0).
		/// Reloading main keeps the same arrays, SpecRoom and open-cell count, so nothing is carved
		/// again.
		/// </summary>
		[Fact]
		public void CaveRoomsAndTheHiddenRoomAreCarvedAndJoined()
		{
			var game = Cave.Start("main", 4);
			var pass = Cave.World.PassMatrix;
			var rooms = Account.Rooms;
			Assert.Equal(40, rooms.Length);
			Assert.Equal(rooms.OrderBy(r => r.magnitude), rooms);
			Assert.Contains(new Vector3(32, 32), rooms);
			var reachable = Reachable(pass, Vector3.zero);
			Assert.All(rooms, r => Assert.Contains(r, reachable));
			Assert.Contains(Account.SpecRoom, reachable);
			AssertHiddenRoom(pass);
			var levers = Account.Levers;
			var firstRoom = Account.SpecRoom;
			var floor = pass.Sum(column => column.Count(cell => cell == 0));
			UnityEngine.SceneManagement.SceneManager.LoadScene("main");
			game.Run("wait 0.04");
			Assert.Same(pass, Cave.World.PassMatrix);
			Assert.Same(levers, Account.Levers);
			Assert.Equal(firstRoom, Account.SpecRoom); // the saved cave keeps its one hidden room
			Assert.Equal(floor, pass.Sum(column => column.Count(cell => cell == 0)));
			AssertHiddenRoom(pass);
		}

		/// <summary>
		/// Each row gives Talbot's offset, the one opened cell and the cell it should land on; for
		/// example, from (3, 2) it lands on (2, 2), closing x before y. With a knight already
		/// beside the player, Talbot waits behind it and only the knight attacks.
		/// </summary>
		[Fact]
		public void NextTurnChasesXFirstWaitsBehindHeroesAndWanders()
		{
			Cave.Start("main");
			var world = Cave.World;
			var p = Cave.P;
			var talbot = Cave.Talbot;
			foreach (var chase in new[] { new[] { 3, 2, 2, 2 }, new[] { -3, -2, -2, -2 }, new[] { 0, 3, 0, 2 }, new[] { 0, -3, 0, -2 } })
			{
				Cave.Put(talbot, p + new Vector3(chase[0], chase[1]));
				Cave.Floor(p + new Vector3(chase[2], chase[3]));
				world.NextTurn();
				Assert.Equal(p + new Vector3(chase[2], chase[3]), talbot.Cell);
			}
			var blocker = Cave.Spawn(world.KnightHeroPrefabs[0], p + right);
			Cave.Put(talbot, p + right * 2);
			world.NextTurn();
			Assert.Equal(p + right * 2, talbot.Cell);
			Assert.Equal(p + right, blocker.Cell);
			Assert.Single(Object.FindObjectsOfType<SimpleAttack>());
			// For wandering, the side cells are opened before each of 30 turns and each step is
			// recorded. Right steps appear only from the start at (5, 5), and so do down steps.
			foreach (var start in new[] { new Vector3(40, 50), new Vector3(5, 5) })
			{
				Cave.Put(talbot, start);
				var seen = new HashSet<Vector3>();
				for (var turn = 0; turn < 30; turn++)
				{
					foreach (var n in new[] { talbot.Cell + right, talbot.Cell - right, talbot.Cell + up, talbot.Cell - up })
						if (n.x >= 0 && n.y >= 0 && n.x < 64 && n.y < 64) Cave.Floor(n);
					var before = talbot.Cell;
					world.NextTurn();
					seen.Add(talbot.Cell - before);
				}
				Assert.True(seen.Count > 1);
				Assert.Equal(start.x < 10, seen.Contains(right));
				Assert.Equal(start.y < 10, seen.Contains(-up));
			}
		}

		/// <summary>
		/// Slots are indexed by SkillEnum value, which relies on the order FindObjectsOfType
		/// returns them in. Helicers needs Intellect, each level costs 1 Exp and two levels reach
		/// MAX; with 0 Exp nothing rises.
		/// </summary>
		[Fact]
		public void SkillUpNeedsThePrerequisiteAndExpAndStopsAtMax()
		{
			var game = Cave.Start("sleep");
			Object.FindObjectOfType<SleepHandler>().OpenSkills();
			game.Run("wait 0.04");
			var slots = Object.FindObjectsOfType<SkillSlot>();
			Account.Exp = 3;
			slots[(int)SkillEnum.Helicers].Up();
			Assert.Equal(3, Account.Exp);
			Assert.False(Account.Skills.ContainsKey(SkillEnum.Helicers));
			Account.Skills[SkillEnum.Intellect] = 1;
			game.Run("wait 0.02");
			slots[(int)SkillEnum.Helicers].Up();
			Assert.Equal("1/2", slots[(int)SkillEnum.Helicers].LevelLabel.text);
			slots[(int)SkillEnum.Helicers].Up();
			Assert.Equal("MAX", slots[(int)SkillEnum.Helicers].LevelLabel.text);
			Assert.Equal(1, Account.Exp);
			Account.Exp = 0;
			slots[(int)SkillEnum.Intellect].Up();
			Assert.Equal(1, Account.Skills[SkillEnum.Intellect]);
		}

		[Fact]
		public void UpOnAMaxSkillKeepsTheExp()
		{
			var game = Cave.Start("sleep");
			Object.FindObjectOfType<SleepHandler>().OpenSkills();
			game.Run("wait 0.04");
			Account.Skills[SkillEnum.Intellect] = SkillDictionary.Items[SkillEnum.Intellect].Levels;
			Account.Exp = 1;
			Object.FindObjectsOfType<SkillSlot>()[(int)SkillEnum.Intellect].Up();
			Assert.Equal(1, Account.Exp);
			Assert.Equal(SkillDictionary.Items[SkillEnum.Intellect].Levels, Account.Skills[SkillEnum.Intellect]);
		}

		/// <summary>
		/// After Talbot, the only hero, is caught, the end message waits until the eleventh turn
		/// that follows.
		/// </summary>
		[Fact]
		public void CatchingTheLastHeroEndsTheLevelOnceItIsFlagged()
		{
			var game = Cave.Start("main");
			Cave.Floor(Cave.P + Vector3.left, 1);
			Cave.Put(Cave.Talbot, Cave.P + up, 10);
			game.Run("click Catch", "click Talbot(Clone)", "wait 0.02");
			for (var i = 0; i < 10; i++) game.Run("press LeftArrow", "wait 0.02");
			Assert.DoesNotContain("Все негодяи мертвы.", game.Run("screen"));
			Assert.Contains("HUD/Messager/Text: Все негодяи мертвы.", game.Run("press LeftArrow", "wait 0.02", "screen"));
			game.Run("wait 3.2");
			Assert.Equal("sleep", Cave.Scene);
		}

		/// <summary>
		/// Stage 0 advances at once. Stage 1 counts approaches and advances once the count reaches
		/// 4, resetting it. Stage 3 at a count of 4 resets the count but stays at 3.
		/// </summary>
		[Theory]
		[InlineData(0, 0, 1, 0)]
		[InlineData(1, 0, 1, 1)]
		[InlineData(1, 4, 2, 0)]
		[InlineData(3, 4, 3, 0)]
		public void CloseCountsVisitsAndAdvancesTheStage(int stage, int approach, int nextStage, int nextApproach)
		{
			var game = Cave.Start("sleep");
			Account.CurrentStage = stage;
			Account.ApproachCount = approach;
			Object.FindObjectOfType<SleepHandler>().SkillWindow.Close();
			Assert.Equal(nextStage, Account.CurrentStage);
			Assert.Equal(nextApproach, Account.ApproachCount);
			game.Run("wait 0.02");
			Assert.Equal("main", Cave.Scene);
		}

		/// <summary>
		/// One character stands for each answer slot, 1 for text and 0 for empty. Killing Talbot
		/// adds the first answer, and at stage 2 killing Ancel adds the third.
		/// </summary>
		[Theory]
		[InlineData(1, "010")]
		[InlineData(1, "110", Heroes.Talbot)]
		[InlineData(2, "110", Heroes.Talbot)]
		[InlineData(2, "111", Heroes.Talbot, Heroes.Ancel)]
		public void HubAnswersShowOnlyForKilledHeroes(int stage, string shown, params Heroes[] killed)
		{
			Cave.Start("sleep", 1, stage, killed);
			Assert.Equal(shown, string.Concat(Cave.Answers().Select(a => a == "" ? '0' : '1')));
		}

		/// <summary>
		/// ResolveHit is static and is called on bare components, so the target starts from Actor
		/// defaults. With 5 damage, 6 armour against a flame attack takes the whole hit and keeps
		/// 2.
		/// </summary>
		[Theory]
		[InlineData(0, false, 96, 0)]
		[InlineData(2, false, 99, 0)]
		[InlineData(2, true, 98, 0)]
		[InlineData(6, true, 100, 2)]
		public void HitsLoseToArmourAndFlameHalvesIt(int armor, bool flame, int hp, int armorLeft)
		{
			var attacker = new GameObject("A").AddComponent<CpuActor>();
			var target = new GameObject("T").AddComponent<Actor>();
			attacker.Damage = 5;
			attacker.FlameAttack = flame;
			target.CurrentArmor = armor;
			World.ResolveHit(attacker, target);
			Assert.Equal(hp, target.CurrentHitPoints);
			Assert.Equal(armorLeft, target.CurrentArmor);
		}
	}
}
