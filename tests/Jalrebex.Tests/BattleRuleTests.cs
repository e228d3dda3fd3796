/*
 * Checks the battle and status rules on a live floor 1: how damage spreads and doubles on a
 * critical, the hit and critical rates, status built from the level table with bonuses and timed
 * effects, and how cleared rounds raise the player and the enemies. Each test builds the floor
 * through GameTest's UI helpers, changes stats through the characters' status calls, and reads the
 * results from events, the log text or the shown screen.
 */
using System.Collections.Generic;
using System.Linq;
using Jalrebex.Character;
using Jalrebex.Dungeon;
using Jalrebex.Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using StatusType = Jalrebex.Character.Status.StatusType;
using ChangeType = Jalrebex.Character.Status.ChangeType;

namespace Jalrebex.Tests
{
	public class BattleRuleTests : GameTest
	{
		[Fact]
		public void DamageIsTheAttackWithinAFifthDoubledOnACriticalAndHitsAndCriticalsFollowTheirRates()
		{
			var cd = Floor1();
			var (p, e) = (cd.player, cd.enemy[0]);
			// These bonuses make every attack hit and none of them critical. The huge enemy HP
			// keeps the enemy alive through the hundreds of attacks below.
			p.ChangeStatusBonus(StatusType.ATK, ChangeType.POINT, 96);
			p.ChangeStatusBonus(StatusType.HIT, ChangeType.POINT, 100);
			p.ChangeStatusBonus(StatusType.CRI, ChangeType.POINT, -100);
			e.ChangeStatusBonus(StatusType.MAX_HP, ChangeType.POINT, 1000000);
			e.Heal(1000000);
			var dealt = new List<int>();
			int before = 0;
			p.OnAfterSufferDamage += (target, damage) => dealt.Add(damage);
			p.OnBeforeAttack += target => before++;
			// Returns only the damages recorded during this call, skipping whatever earlier calls
			// left in dealt.
			List<int> Attack(int times)
			{
				var from = dealt.Count;
				for (int i = 0; i < times; i++)
				{
					p.Attack(e);
				}
				return dealt.Skip(from).ToList();
			}

			var normal = Attack(300);
			Assert.Equal(300, normal.Count);
			// Over 300 attacks both ends of the spread are reached: the lowest near 80 and the
			// highest near 120, a fifth either side of 100.
			Assert.InRange(normal.Min(), 80, 83);
			Assert.InRange(normal.Max(), 117, 120);
			p.ChangeDamageScale(1f);
			// The scale doubles only the next attack (160 to 240). The attack after it is back in
			// 80 to 120.
			Assert.InRange(Attack(1).Single(), 160, 240);
			Assert.InRange(Attack(1).Single(), 80, 120);

			p.ChangeStatusBonus(StatusType.CRI, ChangeType.POINT, 200);
			var critical = Attack(300);
			Assert.All(critical, d => Assert.InRange(d, 200, 240));
			// Criticals land in 200 to 240, and between a third and two thirds of them land
			// exactly on 200. So the test expects the low half of the spread to rest at double 100
			// rather than fall below it.
			Assert.InRange(critical.Count(d => d == 200), 100, 200);
			Assert.True(critical.Max() > 235);
			Assert.Equal(e.MaxHp - dealt.Sum(), e.Hp);

			// Hit - Avo is the hit percent, Cri the critical percent of the hits.
			p.ChangeStatusBonus(StatusType.CRI, ChangeType.POINT, 50 - p.Cri);
			// With Cri set to 50 and Avo set to Hit - 50, Hit - Avo is 50. About half of the 400
			// attacks should hit, and about half of those should be criticals.
			e.ChangeStatusBonus(StatusType.AVO, ChangeType.POINT, p.Hit - 50);
			before = 0;
			var some = Attack(400);
			Assert.Equal(some.Count, before);
			Assert.InRange(some.Count, 160, 240);
			Assert.InRange(some.Count(d => d >= 200), some.Count * 0.35, some.Count * 0.65);
			// Another 50 of Avo brings Hit - Avo to 0. No attack hits, the enemy's HP stays, and
			// the log ends with the miss message.
			e.ChangeStatusBonus(StatusType.AVO, ChangeType.POINT, 50);
			var hp = e.Hp;
			Assert.Empty(Attack(100));
			Assert.Equal(hp, e.Hp);
			Assert.EndsWith("Aliceの攻撃！　しかし攻撃は外れた", GameObject.Find("Canvas/UICanvas(Clone)/Log").GetComponent<Text>().text);
		}

		[Fact]
		public void StatusAddsTheLevelTableAndBonusPointsThenPercentsRoundingUpAndNeverBelowZero()
		{
			var s = Floor1().player.Status;
			s.Level = 5;
			Assert.Equal((50, 9, 5, 5, 97, 2), (s.MaxHp, s.Atk, s.Def, s.Cri, s.Hit, s.Avo));
			s.SetCorrection(10);
			// A correction of 10 raises MaxHp, Atk and Def by ten percent, rounded up (50→55,
			// 9→10, 5→6), while Cri, Hit and Avo keep their values.
			Assert.Equal((55, 10, 6, 5, 97, 2), (s.MaxHp, s.Atk, s.Def, s.Cri, s.Hit, s.Avo));
			s.ChangeStatusBonus(StatusType.ATK, ChangeType.POINT, 1);
			s.ChangeStatusBonus(StatusType.ATK, ChangeType.PERCENT, 50);
			Assert.Equal(16, s.Atk);

			s.SufferLimitedStatusEffect(new LimitedStatusEffect(1, -200, StatusType.ATK, "呪い"));
			s.SufferLimitedStatusEffect(new LimitedStatusEffect(2, 300, StatusType.ACTION_SPEED, "加速"));
			s.SufferLimitedStatusEffect(new LimitedStatusEffect(2, 33, StatusType.MOVE_SPEED, "加速"));
			s.ChangeStatusBonus(StatusType.AVO, ChangeType.POINT, -10);
			// The -200 Atk effect and the -10 Avo stop at 0 instead of going negative. A 33
			// percent speed effect gives 1.33, while 300 percent gives 2 rather than 4.
			Assert.Equal((0, 0, 2f, 1.33f), (s.Atk, s.Avo, s.ActionSpeed, s.MoveSpeed));
			s.ProgressTurn();
			Assert.Equal((16, 2f), (s.Atk, s.ActionSpeed));
			s.ProgressTurn();
			Assert.Equal((1f, 1f), (s.ActionSpeed, s.MoveSpeed));
		}

		[Fact]
		public void ClearedRoundsRaiseThePlayerInNormalModeAndTheEnemiesOfTheTowerAndMode()
		{
			PlayerPrefs.SetInt("FirstDungeon_Normal_CurrentRound", 3);
			PlayerPrefs.SetInt("FirstDungeon_Challenge_CurrentRound", 2);
			var cd = Floor1();
			Assert.Equal((36, 5, 2, 93, 36), (cd.player.MaxHp, cd.player.Atk, cd.player.Def, cd.player.Hit, cd.player.Hp));
			Assert.All(cd.enemy, e => Assert.Contains((e.MaxHp, e.Hp), new[] { (10, 10), (15, 15) }));
			Assert.Contains("RoundCountText: 3周目\n", Host.Look());

			DungeonManager.Instance.EndGame();
			EngineHost.RunUntilIdle();
			Do("tap ModeChangeButton", "tap PlayButton");
			// In challenge mode the player keeps the base 30 HP. The enemies follow that mode's
			// round 2, with 9 or 14 HP instead of round 3's 10 or 15.
			Assert.Equal((30, 30), (cd.player.MaxHp, cd.player.Hp));
			Assert.All(cd.enemy, e => Assert.Contains(e.MaxHp, new[] { 9, 14 }));
			Assert.Contains("RoundCountText: 2周目\n", Host.Look());
		}
	}
}
