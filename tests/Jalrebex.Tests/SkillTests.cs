/*
 * Tests skills end to end on the first floor: killer skills, ailment attacks, a skill drawn from
 * the loaded skill lots, enemy skills blocked by resistances, item recycling, and the time leap
 * that replaces death. Each test uses a local Floor1 whose player always hits and never crits. It
 * places characters on a free row and sets skill fields through Set to force chances of 100 or 0,
 * so results become fixed. Outcomes are read from damage events, the message log and the character
 * and skill lists.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Dungeon;
using Jalrebex.Item;
using Jalrebex.Scenes;
using Jalrebex.Turn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using StatusType = Jalrebex.Character.Status.StatusType;

namespace Jalrebex.Tests
{
	public class SkillTests : GameTest
	{
		// Floor 1, with a player whose attacks always hit and never crit.
		private static CollisionDetection Floor1()
		{
			var cd = GameTest.Floor1();
			cd.player.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, 100);
			// Hit gains 100 points while crit is cut by 100 percent.
			cd.player.ChangeStatusBonus(StatusType.CRI, Status.ChangeType.PERCENT, -100);
			return cd;
		}

		// A skill as the settings data gives it: with its name filled in.
		private static T Named<T>(T skill) where T : SkillBase
		{
			skill.SkillName = skill.SkillName;
			return skill;
		}

		[Fact]
		public void KillerSkillsDoubleTheDamageOnlyAgainstTheirTargets()
		{
			var cd = Floor1();
			var p = cd.player;
			var undead = cd.enemy.First(e => e.RaceNames.Contains("アンデッド"));
			var other = cd.enemy.First(e => !e.RaceNames.Contains("アンデッド"));
			// A changeDamageScale of 100 doubles the damage: 4 to 5 against an unmatched target
			// becomes 7 to 10 when a killer applies.
			p.AddSkill(Named(new RaceKiller { changeDamageScale = 100 }));
			p.AddSkill(Named(new StatusAilmentKiller { changeDamageScale = 100 }));
			int dealt = 0;
			p.OnAfterSufferDamage += (target, damage) => dealt = damage;

			p.Attack(other);
			Assert.InRange(dealt, 4, 5);
			Assert.DoesNotContain("発動", Log());
			p.Attack(undead);
			Assert.InRange(dealt, 7, 10);
			Assert.Contains("種族キラーが発動！", Log());
			// The paralysis makes the non-undead enemy a target for the ailment killer, but not
			// for the race killer.
			other.SufferStatusAilment(new ParalysisAilment(other, 3, 0));
			p.Attack(other);
			Assert.InRange(dealt, 7, 10);
			Assert.Contains("状態異常キラーが発動！", Log());
		}

		[Fact]
		public void StatusAilmentAttackGivesItsAilmentToTheTargetItHurts()
		{
			var cd = Floor1();
			var p = cd.player;
			var enemy = cd.enemy[0];
			enemy.ChangeStatusBonus(StatusType.MAX_HP, Status.ChangeType.POINT, 100);
			enemy.Heal(100);
			// A probability of 0 means the hit adds no ailment; Set returns the skill, so the
			// calls chain.
			var skill = new StatusAilmentAttack().Set("probability", 0);
			p.AddSkill(skill);
			p.Attack(enemy);
			Assert.Empty(enemy.ailmentList);

			skill.Set("probability", 100).Set("turnCount", 2).Set("effectSize", 3);
			// Each ailment type is applied in turn, and each blow adds one entry, so the list ends
			// with five.
			foreach (AilmentType type in Enum.GetValues(typeof(AilmentType)))
			{
				skill.Set("ailmentType", type);
				p.Attack(enemy);
				Assert.Equal(type, enemy.ailmentList.Last().AilmentType());
			}
			Assert.Equal(5, enemy.ailmentList.Count);
			Assert.Contains(enemy.CharacterName + "は毒になった！", Log());
			var hp = enemy.Hp;
			// With turnCount 2 and effectSize 3, the first turn's poison takes 3 HP, and after the
			// second turn every ailment has worn off.
			enemy.ProgressTurn();
			Assert.Equal(hp - 3, enemy.Hp);
			enemy.ProgressTurn();
			Assert.Empty(enemy.ailmentList);
		}

		[Fact]
		public void FightingSpiritFromTheSkillLotsRaisesTheNextBlow()
		{
			var cd = Floor1();
			var p = cd.player;
			// Takes the single skill with that name from all loaded lots and forces its chance to
			// 100.
			p.AddSkill(SkillLotLoader.Instance.LoadAll().SelectMany(l => l.skillList).Single(s => s.SkillName == "闘志").Set("probability", 100));
			cd.enemy.Skip(1).ToList().ForEach(e => e.Kill());
			var enemy = cd.enemy[0];
			var at = FreeRow(cd);
			p.ChangePosition(at.x, at.y);
			enemy.ChangePosition(at.x + 1, at.y);
			enemy.ChangeStatusBonus(StatusType.MAX_HP, Status.ChangeType.POINT, 100);
			// The -200 hit keeps the enemy from landing blows while the player attacks twice.
			enemy.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, -200);
			enemy.Heal(100);
			var atk = p.Atk;
			int atkAtBlow = 0;
			p.OnBeforeAttack += target => atkAtBlow = p.Atk;

			Do("touch");
			// The first blow uses the old attack value and the skill fires after it, so only the
			// second blow is stronger.
			Assert.Equal(atk, atkAtBlow);
			Assert.Contains("闘志が発動！ Aliceの攻撃力がアップした！", Log());
			Do("touch");
			Assert.True(atkAtBlow > atk);
		}

		[Fact]
		public void EnemiesPoisonAndLowerThePlayerUnlessTheResistancesStopIt()
		{
			var cd = Floor1();
			var p = cd.player;
			// Raises the logger's line limit to 20, so the messages of both enemies in one turn
			// stay in Log().
			Utility.Logger.Instance.Set("maxLine", 20);
			var slime = cd.enemy.First(e => e.skillList.Any(s => s is StatusAilmentAttack));
			var skeleton = cd.enemy.First(e => e.skillList.Any(s => s is LimitedStatusEffectAttack));
			cd.enemy.Except(new[] { slime, skeleton }).ToList().ForEach(e => e.Kill());
			var at = FreeRow(cd);
			p.ChangePosition(at.x, at.y);
			slime.ChangePosition(at.x - 1, at.y);
			skeleton.ChangePosition(at.x + 1, at.y);
			slime.skillList.OfType<StatusAilmentAttack>().Single().Set("probability", 100);
			skeleton.skillList.OfType<LimitedStatusEffectAttack>().Single().Set("probability", 100);
			cd.enemy.ForEach(e => e.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, 100));
			// The player misses, so the turn's effects come only from the two enemy attacks.
			p.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, -200);
			var atk = p.Atk;

			Do("touch");
			Assert.Contains("Aliceは毒になった！", Log());
			Assert.Contains("ステータス変化攻撃が発動！ Aliceの攻撃力がダウンした！", Log());
			Assert.Single(p.ailmentList);
			Assert.True(p.Atk < atk);

			p.AddSkill(new StatusAilmentResistance().Set("ailmentType", AilmentType.Poison));
			p.AddSkill(new LimitedStatusEffectResistance().Set("statusType", StatusType.ATK));
			Do("touch");
			Assert.Contains("耐性により毒を無効化した！", Log());
			Assert.Contains("耐性により攻撃力を無効化した！", Log());
			// With both resistances added, the ailment count stays at the one from the first turn.
			Assert.Single(p.ailmentList);
		}

		[Fact]
		public void RecycleKeepsAUsedItemOfItsKind()
		{
			var cd = Floor1();
			var p = cd.player;
			cd.enemy.ToList().ForEach(e => e.Kill());
			var item = cd.item[0];
			p.AddSkill(new Recycle().Set("kind", item.Behaviour.kind).Set("probability", 60));
			p.AddSkill(new Recycle().Set("kind", item.Behaviour.kind).Set("probability", 40));
			// Two Recycle skills for the same kind add up, 60 + 40 = 100 percent, and every other
			// kind stays at 0.
			Assert.Equal(100, p.recycleList[item.Behaviour.kind]);
			Assert.Equal(0, p.recycleList.Where(r => r.Key != item.Behaviour.kind).Sum(r => r.Value));

			Assert.True(Inventory.Instance.GetItem(item));
			item.Get();
			Do("tap ItemSlot0/Item", "tap ItemSlot0/Item");
			Assert.Contains("リサイクル発動！ " + item.Behaviour.itemName + "はなくならなかった！", Log());
			// Once recycled, the slot still holds the same item behaviour after the use.
			Assert.Same(item.Behaviour, GameObject.Find("ItemSlot0/Item").GetComponent<InventoryItem>().behaviour);
		}

		[Fact]
		public void TimeLeapRebuildsTheFloorOnceInsteadOfDeathAndTheFallenPlayerIsNotStruckAgain()
		{
			var cd = Floor1();
			var p = cd.player;
			var at = FreeRow(cd);
			cd.enemy.Skip(2).ToList().ForEach(e => e.Kill());
			p.ChangePosition(at.x, at.y);
			cd.enemy[0].ChangePosition(at.x - 1, at.y);
			cd.enemy[1].ChangePosition(at.x + 1, at.y);
			cd.enemy.ForEach(e => e.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, 100));
			p.ChangeStatusBonus(StatusType.HIT, Status.ChangeType.POINT, -200);
			// The TimeLeap is passed to GoNextFloor, and then HP is cut to 1 so the next enemy hit
			// is fatal.
			p.GoNextFloor(new TimeLeap());
			p.SufferDamage(cd.enemy[0], p.Hp - 1);

			// One touch: the player misses and both enemies strike, which kills the player.
			Do("touch");
			Assert.Matches("Aliceはちからつき、倒れた. . .\nタイムリープが発動した！　時間が巻き戻る...$", Log());
			Assert.Single(Regex.Matches(Log(), "タイムリープ"));
			// The leap builds a new player object at full HP on floor 1, without the TimeLeap
			// skill, and the player turn points to it; no continue dialog is shown.
			Assert.NotSame(p, cd.player);
			Assert.Same(cd.player, PlayerTurn.Instance.Player);
			Assert.Equal(cd.player.MaxHp, cd.player.Hp);
			Assert.DoesNotContain(cd.player.skillList, s => s is TimeLeap);
			Assert.Null(GameObject.Find("ContinueDialog(Clone)"));
			Assert.Equal("1F", GameObject.Find("FloorCountText").GetComponent<Text>().text);
			Assert.Contains("タイムリープが発動した！", Log());
		}
	}
}
