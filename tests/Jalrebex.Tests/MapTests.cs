/*
 * Checks each generated floor's map, and digging. For five floors, walkable and unwalkable tiles
 * must split the map with no overlap, and the tiles around the walls must lie outside it. Rooms
 * must be floor and all floor connected, with enemies, items, player and stairs on distinct floor
 * tiles in the set counts. Digging must then open an inner wall but not the outer wall.
 */
using System.Collections.Generic;
using System.Linq;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Input;
using UnityEngine;
using Xunit;

namespace Jalrebex.Tests
{
	public class MapTests : GameTest
	{
		[Fact]
		public void EachFloorFillsTheMapAndEveryWalkableTileReachesEveryOther()
		{
			var cd = Floor1();
			var manager = DungeonManager.Instance;
			for (int floor = 0; floor < 5; floor++)
			{
				if (floor > 0) { manager.ReGenerateFloor(); EngineHost.RunUntilIdle(); }
				var setting = manager.GetCurrentFloorSetting();
				var walkable = cd.walkableTiles.Select(t => (t.x, t.y)).ToHashSet();
				var cells = walkable.Concat(cd.unwalkableTiles.Select(t => (t.x, t.y))).ToList();
				// Together the two lists cover width × height distinct cells. With the next line,
				// no cell is in both.
				Assert.Equal(setting.MapWidth * setting.MapHeight, cells.Distinct().Count());
				Assert.Equal(cells.Count, cells.Distinct().Count());
				Assert.All(cells, c => Assert.InRange(c.x, 0, setting.MapWidth - 1));
				Assert.All(TileCache.Instance.aroundWallTile, t => Assert.False(t.x >= 0 && t.y >= 0 && t.x < setting.MapWidth && t.y < setting.MapHeight));
				Assert.All(TileCache.Instance.rooms.roomList.SelectMany(r => r.tileList), t => Assert.Contains((t.x, t.y), walkable));

				// Breadth-first flood from one floor tile. Reaching every floor tile shows the
				// floor is all connected.
				var seen = new HashSet<(int x, int y)> { walkable.First() };
				var queue = new Queue<(int x, int y)>(seen);
				while (queue.Count > 0)
				{
					var (x, y) = queue.Dequeue();
					foreach (var next in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) }.Where(n => walkable.Contains(n) && seen.Add(n)))
					{
						queue.Enqueue(next);
					}
				}
				Assert.Equal(walkable.Count, seen.Count);

				Assert.Contains(cd.stairs, TileCache.Instance.rooms.GetMainRoom().tileList.Cast<TileBase>());
				var things = cd.enemy.Cast<TileBase>().Concat(cd.item).Append(cd.player).ToList();
				// things ends with the player, so without it the count is the enemies and items
				// the setting asks for.
				Assert.Equal(setting.EnemyCount + setting.ItemCount, things.Count - 1);
				Assert.All(things, t => Assert.Contains((t.x, t.y), walkable));
				Assert.Equal(things.Count, things.Select(t => (t.x, t.y)).Distinct().Count());
				// No enemy or item stands on the stairs; the player, last in things, is left out.
				Assert.DoesNotContain(cd.stairs, things.Take(things.Count - 1));
			}
		}

		[Fact]
		public void DiggingTurnsAWallIntoFloorButNotTheOuterWall()
		{
			var cd = Floor1();
			var player = cd.player;
			var dirs = new[] { Direction.UP, Direction.DOWN, Direction.LEFT, Direction.RIGHT };
			// A free floor tile with a wall beside it in one direction.
			var (from, dir) = cd.walkableTiles.Where(t => !cd.IsCharacterExist(t))
				.SelectMany(t => dirs.Select(d => (t, d))).First(p => cd.unwalkableTiles.Contains(cd.GetTileFromDirection(p.t, p.d)));
			player.ChangePosition(from.x, from.y);
			var wall = cd.GetWallFromDirection(player, dir);
			Assert.Same(wall, cd.FindTile(wall));

			Do("drag " + dir.ToString().ToLower());
			// Dragging into the wall digs it. The player stays, and the wall tile becomes floor,
			// its object destroyed and replaced by a PathTile.
			Assert.Equal((from.x, from.y), (player.x, player.y));
			Assert.True(cd.IsWalkable(player, dir));
			Assert.False(cd.IsUnwalkable(player, dir));
			Assert.Null(cd.GetWallFromDirection(player, dir));
			// A destroyed Unity object compares equal to null.
			Assert.True(wall.gameObject == null);
			Assert.Equal("PathTile(Clone)", cd.FindTile(wall).gameObject.name);

			// The map's edge column: stand on it and drag into the outer wall.
			var edge = cd.unwalkableTiles.First(t => t.x == 0 && !cd.IsCharacterExist(t));
			DungeonManager.Instance.Dig(edge);
			Assert.True(cd.IsWalkable(edge));
			player.ChangePosition(0, edge.y);
			var count = cd.walkableTiles.Count;
			Do("drag left");
			Assert.Equal(0, player.x);
			Assert.Null(cd.GetWallFromDirection(player, Direction.LEFT));
			Assert.False(cd.IsWalkable(player, Direction.LEFT));
			// Column 0 was dug open first so the player can stand at the edge. The outer wall at x
			// = -1 stays a wall, and digging it directly adds no floor.
			DungeonManager.Instance.Dig(new TileBase(-1, edge.y));
			Assert.Equal(count, cd.walkableTiles.Count);
			Assert.Contains(new TileBase(-1, edge.y), TileCache.Instance.aroundWallTile);
		}
	}
}
