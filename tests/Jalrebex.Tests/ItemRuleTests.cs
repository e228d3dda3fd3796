/*
 * Checks how far each item kind reaches. An attack scroll reaches the square around the player, a
 * status stone the four straight lines, and a herb only the player. An AdvancedItem skill for a
 * kind widens its reach by one. Use records the red-tinted target tiles as offsets from the
 * player, then uses the item.
 */
using System.Collections.Generic;
using System.Linq;
using Jalrebex.Character.Skill;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Item;
using Jalrebex.Scenes;
using Jalrebex.Utility;
using UnityEngine;
using Xunit;
using Status = Jalrebex.Character.Status;

namespace Jalrebex.Tests
{
	public class ItemRuleTests : GameTest
	{
		// Takes an item of the kind, then taps its slot twice: the tiles shown in red (around the player) and the use.
		private static HashSet<(int, int)> Use(string kind)
		{
			var cd = CollisionDetection.Instance;
			// A new item of the given kind is placed on the player's tile and taken into the
			// inventory.
			var item = new Item.Item(new TileBase(cd.player), ResourceManager.Instance.GetPrefabResource(kind, "Item"), DungeonManager.Instance.Root.transform);
			Inventory.Instance.GetItem(item);
			Do("tap ItemSlot0/Item");
			var red = cd.walkableTiles.Where(t => t.gameObject.GetComponent<SpriteRenderer>().color.Equals(new Color(1, 0, 0))).Select(t => (t.x - cd.player.x, t.y - cd.player.y)).ToHashSet();
			Do("tap ItemSlot0/Item");
			return red;
		}

		[Fact]
		public void ScrollsReachTheSquareStonesTheFourLinesHerbsThePlayerAndTheAdvancedItemSkillWidensThem()
		{
			var cd = Floor1();
			var p = cd.player;
			bool Walkable(int x, int y) => cd.IsWalkable(new TileBase(p.x + x, p.y + y));
			// A tile with floor 1 to 4 tiles to its right and at (+1, +1), where the three enemies
			// are placed.
			var at = cd.walkableTiles.First(t => new[] { (1, 0), (2, 0), (3, 0), (4, 0), (1, 1) }.All(o => cd.IsWalkable(new TileBase(t.x + o.Item1, t.y + o.Item2))));
			p.ChangePosition(at.x, at.y);
			var e = cd.enemy.ToArray();
			foreach (var enemy in e)
			{
				enemy.ChangeStatusBonus(Status.StatusType.MAX_HP, Status.ChangeType.POINT, 100);
				enemy.Heal(100);
				// Extra HP and a long paralysis keep every enemy alive and in place through every
				// use.
				enemy.SufferStatusAilment(new ParalysisAilment(enemy, 99, 0));
			}
			void Place(params (int x, int y)[] offsets) { for (int i = 0; i < 3; i++) { e[i].ChangePosition(at.x + offsets[i].x, at.y + offsets[i].y); } }
			// Square is every walkable offset within r in both x and y, except the player's own
			// tile. Lines is the walkable offsets up to r along the four straight lines.
			HashSet<(int, int)> Square(int r) => Enumerable.Range(-r, 2 * r + 1).SelectMany(x => Enumerable.Range(-r, 2 * r + 1).Select(y => (x, y))).Where(o => o != (0, 0) && Walkable(o.x, o.y)).ToHashSet();
			HashSet<(int, int)> Lines(int r) => Enumerable.Range(1, r).SelectMany(d => new[] { (d, 0), (-d, 0), (0, d), (0, -d) }).Where(o => Walkable(o.Item1, o.Item2)).ToHashSet();
			bool[] Hurt() => e.Select(x => x.Hp < x.MaxHp).ToArray();
			bool[] Poisoned() => e.Select(x => x.ailmentList.Any(a => a.AilmentType() == AilmentType.Poison)).ToArray();

			Place((1, 1), (2, 0), (3, 0));
			Assert.Equal(Square(1), Use("AttackItem"));
			Assert.Equal(new[] { true, false, false }, Hurt());
			p.AddSkill(new AdvancedItem().Set("kind", ItemKind.SCROLL));
			Assert.Equal(Square(2), Use("AttackItem"));
			// At r = 1 the scroll reaches (1,1) but not (2,0). The skill's r = 2 then reaches
			// (2,0) but not (3,0).
			Assert.Equal(new[] { true, true, false }, Hurt());

			Place((1, 1), (3, 0), (4, 0));
			Assert.Equal(Lines(3), Use("StatusAilmentItem"));
			// The stone misses the diagonal (1,1) and reaches 3 tiles along the line. The skill
			// then extends it to (4,0).
			Assert.Equal(new[] { false, true, false }, Poisoned());
			p.AddSkill(new AdvancedItem().Set("kind", ItemKind.STONE));
			Assert.Equal(Lines(4), Use("StatusAilmentItem"));
			Assert.Equal(new[] { false, true, true }, Poisoned());

			p.AddSkill(new AdvancedItem().Set("kind", ItemKind.HERB));
			Assert.Equal(new HashSet<(int, int)> { (0, 0) }, Use("StatusUpItem"));
			Assert.Equal(6 - 1, p.Status.LimitedEffectList.Single().DurationCount);
		}
	}
}
