/*
 * Checks how status ailments change a character's stats, log lines and icons, and when they wear
 * off, across turns of the game. Each test builds the first floor through Floor1 and kills the
 * enemies it does not need. It then applies ailments with SufferStatusAilment and takes one turn
 * with each Do("touch"), checking the log and the characters after each turn.
 */
using System;
using System.Linq;
using Jalrebex.Character;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Turn;
using UnityEngine;
using Xunit;

namespace Jalrebex.Tests
{
	public class AilmentTests : GameTest
	{
		[Fact]
		public void AilmentsTakeHoldActAndWearOffAfterTheirTurns()
		{
			var cd = Floor1();
			// With no enemy left, the only damage each turn is the poison's 3 points, so the hp
			// check below stays exact.
			cd.enemy.ToList().ForEach(e => e.Kill());
			var p = cd.player;
			// The order follows AilmentType, and the second arguments 1 to 5 line up with the loop
			// below, which expects ailment i to end on touch i + 1.
			var ailments = new StatusAilmentBase[] { new ParalysisAilment(p, 1, 0), new MissSwingAilment(p, 2, 0), new BindAilment(p, 3, 0), new BlindnessAliment(p, 4, 0), new PoisonAilment(p, 5, 3) };
			var took = new[] { "は麻痺した！", "は空振り状態になった！", "は束縛状態になった！", "は暗闇状態になった！", "は毒になった！" };
			var removed = new[] { "の麻痺が解除された", "の空振りが解除された", "の束縛が解除された", "の暗闇が解除された", "の毒が解除された" };
			var effects = new Func<bool>[] { () => p.ActionSpeed == 0, () => p.Hit == 0, () => p.MoveSpeed == 0 && p.Avo == 0, () => p.Eyesight == 0 && p.AttackRange == 0, () => p.ailmentList.Contains(ailments[4]) };
			bool Icon(int i) => p.transform.Find("StatusIcon/" + (AilmentType)i).GetComponent<SpriteRenderer>().enabled;

			for (int i = 0; i < ailments.Length; i++)
			{
				p.SufferStatusAilment(ailments[i]);
				Assert.Equal((AilmentType)i, ailments[i].AilmentType());
				Assert.EndsWith("Alice" + took[i], Log());
				Assert.True(effects[i]());
				Assert.True(Icon(i));
			}
			for (int turn = 0; turn < ailments.Length; turn++)
			{
				var hp = p.Hp;
				Do("touch");
				Assert.Equal(hp - 3, p.Hp);
				Assert.Contains("Aliceは毒で3のダメージ！", Log());
				Assert.Contains("Alice" + removed[turn], Log());
				Assert.DoesNotContain(ailments[turn], p.ailmentList);
				Assert.False(Icon(turn));
				// On the last turn this range is empty, because no ailment is left.
				Assert.All(Enumerable.Range(turn + 1, ailments.Length - turn - 1), i => Assert.True(effects[i]() && Icon(i)));
			}
			Assert.Equal((1f, 93, 1f, 0, 2, 1), (p.ActionSpeed, p.Hit, p.MoveSpeed, p.Avo, p.Eyesight, p.AttackRange));
		}

		[Fact]
		public void AParalysedEnemySkipsItsTurnsAMissSwingingPlayerMissesAndAPoisonedEnemyFallsAtTheTurnsEnd()
		{
			var cd = Floor1();
			var p = cd.player;
			cd.enemy.Skip(1).ToList().ForEach(e => e.Kill());
			var enemy = cd.enemy.Single();
			enemy.skillList.ForEach(s => s.Dispose());
			var at = FreeRow(cd);
			p.ChangePosition(at.x, at.y);
			enemy.ChangePosition(at.x + 1, at.y);
			p.SufferStatusAilment(new MissSwingAilment(p, 2, 0));
			enemy.SufferStatusAilment(new ParalysisAilment(enemy, 1, 0));
			Assert.Equal(0f, enemy.ActionSpeed);

			Do("touch");
			Assert.Contains("Aliceの攻撃！　しかし攻撃は外れた", Log());
			Assert.DoesNotContain(enemy.CharacterName + "の攻撃！", Log());
			Assert.Equal(p.MaxHp, p.Hp);
			Assert.EndsWith(enemy.CharacterName + "の麻痺が解除された", Log());
			Assert.Empty(enemy.ailmentList);

			Do("touch");
			Assert.Contains("Aliceの攻撃！　しかし攻撃は外れた", Log());
			Assert.Contains(enemy.CharacterName + "の攻撃！", Log());
			Assert.EndsWith("Aliceの空振りが解除された", Log());
			Assert.Equal(93, p.Hit);

			// Once the miss swing is gone, the player's attack could hit. A large Hit penalty
			// keeps the enemy alive, so only the poison, which deals the enemy's full Hp, defeats
			// it.
			p.ChangeStatusBonus(Status.StatusType.HIT, Status.ChangeType.POINT, -200);
			enemy.SufferStatusAilment(new PoisonAilment(enemy, 2, enemy.Hp));
			Do("touch");
			Assert.EndsWith(enemy.CharacterName + "を倒した！", Log());
			Assert.Empty(cd.enemy);
			Assert.False(PlayerTurn.Instance.IsEnemyTurn);
		}
	}
}
