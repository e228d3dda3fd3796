/*
 * Tests the enemies' pathfinding and sight. Astar paths are compared with a breadth-first search
 * over the walkable tiles, and a player inside a wall cannot be reached. The nearer of two
 * spotters moves first, and a blinded enemy loses its discovery mark and does not attack.
 */
using System.Collections.Generic;
using System.Linq;
using Jalrebex.Character;
using Jalrebex.Character.AI;
using Jalrebex.Character.Skill;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Input;
using Jalrebex.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using StatusType = Jalrebex.Character.Status.StatusType;

namespace Jalrebex.Tests
{
	public class EnemyRuleTests : GameTest
	{
		/// <summary>
		/// The four side neighbours of a tile; diagonal steps are not counted.
		/// </summary>
		private static (int, int)[] Around(int x, int y) => new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) };

		// From every tile to a spread of player tiles: step by step on the floor, from the enemy to the player; another enemy takes the same first step.
		private static void AssertPaths(CollisionDetection cd)
		{
			var (p, e, other) = (cd.player, cd.enemy[0], cd.enemy[1]);
			var walkable = cd.walkableTiles.Select(t => (t.x, t.y)).ToHashSet();
			// Goals are the walkable tiles whose x + 2y is divisible by 5, about one tile in five,
			// spread over the map.
			foreach (var goal in walkable.Where(t => (t.x + 2 * t.y) % 5 == 0).ToList())
			{
				p.ChangePosition(goal.x, goal.y);
				var steps = new Dictionary<(int, int), int> { [goal] = 0 };
				// Breadth-first search from the goal gives each walkable tile its fewest side
				// steps to the player.
				for (var queue = new Queue<(int, int)>(new[] { goal }); queue.Count > 0;)
				{
					var t = queue.Dequeue();
					foreach (var n in Around(t.Item1, t.Item2).Where(n => walkable.Contains(n) && !steps.ContainsKey(n)))
					{
						steps[n] = steps[t] + 1;
						queue.Enqueue(n);
					}
				}
				foreach (var start in walkable.Where(t => t != goal))
				{
					e.ChangePosition(start.x, start.y);
					// GetPath lists the tiles from the enemy's tile up to, but not including, the
					// player's, so the goal is appended to compare the whole route.
					var path = Astar.GetPath(e, p).Select(n => (n.X, n.Y)).Append(goal).ToList();
					Assert.Equal(start, path[0]);
					Assert.Equal(steps[start], path.Count - 1);
					Assert.All(path.Skip(1).Zip(path), s => Assert.Contains(s.First, Around(s.Second.Item1, s.Second.Item2).Where(walkable.Contains)));
					// The first enemy moves onto the player's tile, so it no longer stands on the
					// start tile the second enemy takes.
					e.ChangePosition(goal.x, goal.y);
					other.ChangePosition(start.x, start.y);
					var next = Astar.NextMoveTile(other, p);
					// Next to the player, where the path is two tiles, the enemy's next tile is
					// its own. Otherwise it is the path's second tile.
					Assert.Equal(path.Count > 2 ? path[1] : start, (next.x, next.y));
				}
			}
		}

		[Fact]
		public void AstarStepsOverTheFloorOfEachVisitAndFindsNoWayToAPlayerInAWall()
		{
			var cd = Floor1();
			AssertPaths(cd);
			var wall = cd.unwalkableTiles.First(t => t.x > 0 && t.y > 0);
			cd.player.ChangePosition(wall.x, wall.y);
			Assert.Empty(Astar.GetPath(cd.enemy[0], cd.player));
			// With no path, NextMoveTile returns the enemy itself, so the enemy stays put.
			Assert.Same(cd.enemy[0], Astar.NextMoveTile(cd.enemy[0], cd.player));
			Assert.False(cd.enemy[0].IsDiscoverPlayer());

			Do("tap GoTownButton", "tap YesButton", "tap PlayButton");
			AssertPaths(CollisionDetection.Instance);
		}

		[Fact]
		public void SpottersChaseNearestFirstAndShowTheMarkWhileABlindedOneLosesSightAndDoesNotAttack()
		{
			var cd = Floor1();
			var (a, b, c) = (cd.enemy[0], cd.enemy[1], cd.enemy[2]);
			bool Walkable(int x, int y) => cd.IsWalkable(new TileBase(x, y));
			// The player stands on this tile, with enemy a two tiles to its right and enemy b
			// three tiles to its right.
			var at = cd.walkableTiles.First(t => Enumerable.Range(1, 3).All(i => Walkable(t.x + i, t.y)));
			// c starts more than four tiles away along x or y.
			var far = cd.walkableTiles.First(t => Mathf.Max(Mathf.Abs(t.x - at.x), Mathf.Abs(t.y - at.y)) > 4);
			cd.player.ChangePosition(at.x, at.y);
			b.ChangePosition(at.x + 3, at.y);
			a.ChangePosition(at.x + 2, at.y);
			c.ChangePosition(far.x, far.y);
			b.SufferLimitedStatusEffect(new LimitedStatusEffect(5, 50, StatusType.EYE_SIGHT, "遠目"));
			float Mark(Enemy e) => e.transform.GetComponentInChildren<DiscoverMark>().GetComponent<SpriteRenderer>().color.a;

			Do("touch");
			Assert.Equal((at.x + 1, at.y), (a.x, a.y));
			// a, being nearer, moves first into the tile beside the player, which lets b step into
			// the tile a left. c, out of sight, moves a single tile.
			Assert.Equal((at.x + 2, at.y), (b.x, b.y));
			Assert.Equal(1, Mathf.Abs(c.x - far.x) + Mathf.Abs(c.y - far.y));
			Assert.Equal((1f, 1f, 0f), (Mark(a), Mark(b), Mark(c)));

			// A mark taken down while it is still showing stays down.
			var mark = c.transform.GetComponentInChildren<DiscoverMark>();
			mark.Enable();
			EngineHost.Run(0.5f);
			mark.Disable();
			EngineHost.RunUntilIdle();
			Assert.Equal(0f, Mark(c));

			// Blinded by the player's hit, the spotter next to the player loses sight of it and does not attack.
			cd.player.AddSkill(new StatusAilmentAttack().Set("probability", 100).Set("ailmentType", AilmentType.Blind).Set("turnCount", 3));
			cd.player.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, 100);
			a.ChangeStatusBonus(StatusType.MAX_HP, Status.ChangeType.POINT, 100);
			a.Heal(100);
			Do("touch");
			Assert.Equal(0f, Mark(a));
			Assert.DoesNotContain(a.CharacterName + "の攻撃！", GameObject.Find("Canvas/UICanvas(Clone)/Log").GetComponent<Text>().text);
		}
	}
}
