/*
 * Plays the first floor through simulated pointer input and checks the turn results. It covers
 * moving and attacking by drag and tap, enemy movement and counterattacks, hits, misses,
 * criticals, defeat, and then each item kind picked up and used. Each test rearranges the
 * generated floor by hand: it kills extra enemies and moves characters onto tiles found free at
 * run time. It also pins hit and critical chances with large bonuses, so that random outcomes
 * become fixed. Results are read from the message log, the character objects and the scene text
 * dump.
 */
using System;
using System.Linq;
using Jalrebex.Character;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Input;
using Jalrebex.Item;
using Jalrebex.Play;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using StatusType = Jalrebex.Character.Status.StatusType;

namespace Jalrebex.Tests
{
	public class PlayTests : GameTest
	{
		/// <summary>
		/// The four step directions tried when looking for a free neighbouring tile.
		/// </summary>
		private static readonly Direction[] Dirs = { Direction.UP, Direction.DOWN, Direction.LEFT, Direction.RIGHT };

		/// <summary>
		/// A tile counts as free when it is walkable and the collision check reports nothing on it.
		/// </summary>
		private static bool Free(CollisionDetection cd, TileBase tile) => cd.IsWalkable(tile) && !cd.IsHit(tile);

		[Fact]
		public void DragsMoveOrAttackTapsAttackAndEnemiesWanderSpotChaseAndHitBack()
		{
			var cd = Floor1();
			var p = cd.player;
			// Takes the first walkable tile whose next three tiles to the right are also free,
			// giving a straight row of four with the player at row[0] and the enemy at row[3].
			var row = cd.walkableTiles.Select(t => Enumerable.Range(0, 4).Select(i => new TileBase(t.x + i, t.y)).ToArray()).First(r => r.All(t => Free(cd, t)));
			// A free tile more than 5 steps (Manhattan distance) from row[1], so the second enemy
			// starts away from the fight.
			var far = cd.walkableTiles.First(t => Free(cd, t) && Math.Abs(t.x - row[1].x) + Math.Abs(t.y - row[1].y) > 5);
			var (e, w) = (cd.enemy[0], cd.enemy[1]);
			cd.enemy.Skip(2).ToList().ForEach(x => x.Kill());
			p.ChangePosition(row[0].x, row[0].y);
			e.ChangePosition(row[3].x, row[3].y);
			w.ChangePosition(far.x, far.y);
			// A +100 hit and a -100 crit make each player blow land without a critical, so the
			// logged damage can be matched exactly; the enemy gets the same.
			p.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, 100);
			p.ChangeStatusBonus(StatusType.CRI, Status.ChangeType.POINT, -100);
			e.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, 100);
			e.ChangeStatusBonus(StatusType.CRI, Status.ChangeType.POINT, -100);
			var (name, dealt) = (e.CharacterName, 0);
			e.OnAfterDamage += (attacker, damage) => dealt = damage;

			// One step right: the player reaches row[1] and the near enemy steps to row[2], now
			// adjacent, while the far one moves at most one tile; no blow has landed yet, so HP is
			// full.
			Do("drag right");
			Assert.Equal((row[1].x, row[1].y), (p.x, p.y));
			Assert.Equal((row[2].x, row[2].y), (e.x, e.y));
			Assert.InRange(Math.Abs(w.x - far.x) + Math.Abs(w.y - far.y), 0, 1);
			Assert.Equal(p.MaxHp, p.Hp);

			// A slot chosen while the drag is held: the release cancels the choice, and the next tap is a tap.
			Assert.True(Inventory.Instance.GetItem(cd.item[0]));
			var surface = Jalrebex.Input.Player.Instance;
			// Pointer down, then a drag 100 pixels to the right, starts a gesture that is still
			// held while the slot is tapped.
			surface.OnPointerDown(new PointerEventData { position = new Vector2(0, 0) });
			surface.OnDrag(new PointerEventData { position = new Vector2(100, 0) });
			EngineHost.RunUntilIdle();
			Do("tap ItemSlot0/Item");
			// Releasing the drag toward the adjacent enemy makes an attack rather than a move, and
			// the enemy strikes back in its turn.
			surface.OnPointerUp(new PointerEventData());
			EngineHost.RunUntilIdle();
			Assert.Equal((row[1].x, row[1].y), (p.x, p.y));
			Assert.Contains($"Aliceの攻撃！ {name}に{dealt}のダメージ！", Log());
			Assert.Equal(e.MaxHp - dealt, e.Hp);
			Assert.Contains($"{name}の攻撃！ Aliceに{p.MaxHp - p.Hp}のダメージ！", Log());
			Assert.True(p.Hp < p.MaxHp);
			// Both the HP shown in the scene text and the fill ratio of the HP bar must follow the
			// player's current HP.
			Assert.Contains($"NowHp: {p.Hp}\n", Host.Look());
			Assert.Equal((float)p.Hp / p.MaxHp, GameObject.Find("HpBarBackground/HpBar").GetComponent<Image>().fillAmount);

			// The -200 cancels the earlier +100 and forces a miss; the touch also places the tap
			// particle at point 540,960 projected 10 units in front of the tap camera.
			p.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, -200);
			var hp = e.Hp;
			Do("touch");
			Assert.Contains("Aliceの攻撃！　しかし攻撃は外れた", Log());
			var cam = GameObject.Find("TapEffect/Camera").GetComponent<Camera>();
			Assert.Equal(cam.ScreenToWorldPoint(new Vector3(540, 960, 10)), GameObject.Find("TapEffect/Particle").transform.position);
			Assert.Equal(hp, e.Hp);

			// Back to +100 hit overall, and crit raised to +100, so the next touch lands a
			// critical.
			p.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, 200);
			p.ChangeStatusBonus(StatusType.CRI, Status.ChangeType.POINT, 200);
			Do("touch");
			// dealt is updated by the damage event, so the critical's logged amount is compared
			// with what was actually applied.
			Assert.Contains($"Aliceの攻撃！ 会心の一撃！ {name}に{dealt}のダメージ！", Log());
			// Up to five more touches finish the enemy; the loop stops as soon as it leaves the
			// enemy list.
			for (int i = 0; i < 5 && cd.enemy.Contains(e); i++)
			{
				Do("touch");
			}
			Assert.Contains(name + "を倒した！", Log());
			Assert.DoesNotContain(e, cd.enemy);
			// Unity's overloaded == makes a destroyed object compare equal to null.
			Assert.True(e.gameObject == null);
		}

		[Fact]
		public void WalkingOverAnItemTakesItIntoAFreeSlotAndEachKindTakesEffectWhenUsed()
		{
			var cd = Floor1();
			var p = cd.player;
			var e = cd.enemy[0];
			cd.enemy.Skip(1).ToList().ForEach(x => x.Kill());
			// 1000 extra max HP, healed to full, keeps the enemy alive through the damage of every
			// item used on it.
			e.ChangeStatusBonus(StatusType.MAX_HP, Status.ChangeType.POINT, 1000);
			e.Heal(1000);
			e.SufferStatusAilment(new ParalysisAilment(e, 99, 0));
			int dealt = 0;
			e.OnAfterDamage += (attacker, damage) => dealt = damage;
			// home needs at least two free neighbours: one to hold the dropped item, and one for
			// the enemy after the player steps.
			var home = cd.walkableTiles.First(t => Free(cd, t) && Dirs.Count(d => Free(cd, cd.GetTileFromDirection(t, d))) >= 2);
			// aside is more than 2 steps from home, where the enemy waits while the item is placed
			// and walked over.
			var aside = cd.walkableTiles.First(t => Free(cd, t) && Math.Abs(t.x - home.x) + Math.Abs(t.y - home.y) > 2);

			// The item is put next to home and walked over; the enemy then stands next to the player.
			TileBase Walk(string kind)
			{
				e.ChangePosition(aside.x, aside.y);
				p.ChangePosition(home.x, home.y);
				var dir = Dirs.First(d => Free(cd, cd.GetTileFromDirection(home, d)));
				var at = cd.GetTileFromDirection(home, dir);
				cd.item.Add(new Item.Item(at, ResourceManager.Instance.GetPrefabResource(kind, "Item"), DungeonManager.Instance.Root.transform));
				Do("drag " + dir.ToString().ToLower());
				var next = cd.CollectNearWalkableTiles(p).First(t => Free(cd, t));
				e.ChangePosition(next.x, next.y);
				return at;
			}
			TileBase Use(string kind)
			{
				var at = Walk(kind);
				// The first tap selects the slot and shows its description, and the second tap
				// uses the item.
				Do("tap ItemSlot0/Item", "tap ItemSlot0/Item");
				return at;
			}

			Walk("StatusUpItem");
			Assert.EndsWith("攻撃の薬を手に入れた！", Log());
			// A picked-up item has its x set to -1, off the map.
			Assert.Equal(-1, cd.item.Last().x);
			var slot = GameObject.Find("ItemSlot0/Item").GetComponent<Image>();
			Assert.True(slot.enabled);
			var floor = cd.FindTile(p).gameObject.GetComponent<SpriteRenderer>();
			Do("tap ItemSlot0/Item");
			Assert.Contains("Description/Name: 攻撃の薬\nCanvas/UICanvas(Clone)/Description/Text: 素敵な説明\n", Host.Look());
			// While the slot is selected, the tile under the player is tinted red; using the item
			// turns it back to white.
			Assert.Equal(new Color(1, 0, 0), floor.color);
			// Atk 4 before the potion and 6 after it, so this potion adds 2.
			Assert.Equal(4, p.Atk);
			Do("tap ItemSlot0/Item");
			Assert.DoesNotContain("Description", Host.Look());
			Assert.Equal(Color.white, floor.color);
			Assert.False(slot.enabled);
			Assert.Equal(6, p.Atk);

			p.SufferDamage(e, 25);
			Use("HealItem");
			// 25 damage, then 20 healed, leaves 25, which only holds with a max HP of 30.
			Assert.Equal(25, p.Hp);
			Assert.Contains("HPを20回復！", Log());

			Use("AttackItem");
			Assert.InRange(dealt, 8, 12);
			Assert.Contains($"{e.CharacterName}に{dealt}ダメージ与えた！", Log());
			Assert.Contains("Aliceの攻撃の薬が解除された", Log());
			// The potion's limited effect has expired by this point, so Atk is back to 4.
			Assert.Equal(4, p.Atk);

			Use("BloodSuckerItem");
			Assert.InRange(dealt, 5, 8);
			// Half the damage is healed, rounded up: 7 damage gives 25 + (7 + 1) / 2 = 29.
			Assert.Equal(25 + (dealt + 1) / 2, p.Hp);

			Use("MultipleStatusUpItem");
			Assert.Equal((6, 2), (p.Atk, p.Def));

			Use("StatusDownItem");
			Assert.Contains(e.Status.LimitedEffectList, l => l.StatusType == StatusType.ATK && l.EffectSize == -50);

			Use("StatusAilmentItem");
			Assert.Contains(e.ailmentList, a => a.AilmentType() == AilmentType.Poison);
			Assert.Contains(e.CharacterName + "を毒状態にした！", Log());

			Use("QuicknessItem");
			Assert.Equal(2f, p.ActionSpeed);

			var at = Use("JumpWarpItem");
			Assert.Contains("Aliceはワープした！", Log());
			// The warp must land on a walkable tile other than the item's tile, with no enemy on
			// it.
			Assert.NotEqual(at, new TileBase(p));
			Assert.True(cd.IsWalkable(p) && cd.hitEnemy(p) == null);

			var skills = p.skillList.Count;
			Use("SkillGetItem");
			Assert.Equal(skills + 1, p.skillList.Count);
			Assert.Contains($"「{p.skillList.Last().SkillName}」のスキルをゲットした！", Log());
			// The gained skill must no longer be in the dungeon's prize list.
			Assert.DoesNotContain(DungeonManager.Instance.PrizeList, prize => prize.Skill.Equals(p.skillList.Last()));

			var name = e.CharacterName;
			Use("ChangeEnemyItem");
			Assert.Contains(name + "をうさぎにした！", Log());
			// The replacement enemy takes the old one's tile, and e is switched to it for the rest
			// of the test.
			Assert.Equal(("うさぎ", e.x, e.y), (cd.enemy.Single().CharacterName, cd.enemy.Single().x, cd.enemy.Single().y));
			e = cd.enemy.Single();

			// A full inventory leaves the item on the floor.
			for (int i = 0; i < 4; i++)
			{
				// The same floor item is offered four times and each call must succeed, filling
				// the slots before the final walk.
				Assert.True(Inventory.Instance.GetItem(cd.item[0]));
			}
			at = Walk("HealItem");
			Assert.Equal(at, new TileBase(cd.item.Last()));
			Assert.True(cd.item.Last().gameObject.activeSelf);
		}
	}
}
