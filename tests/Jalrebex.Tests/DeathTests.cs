/*
 * Checks what a death leads to. A first death brings, after a moment, a revival offer that
 * rebuilds the player, while a later death or giving up returns home. Die kills the player with
 * one hit equal to its current HP. Music lists the names of the clips played, in order.
 */
using System.Linq;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using Jalrebex.Turn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jalrebex.Tests
{
	public class DeathTests : GameTest
	{
		private static void Die()
		{
			var cd = CollisionDetection.Instance;
			cd.player.SufferDamage(cd.enemy[0], cd.player.Hp);
		}

		private static string[] Music() => SoundManager.Instance.GetComponent<AudioSource>().playedClips.Select(c => c.name).ToArray();

		[Fact]
		public void AFirstDeathOffersARevivalThatRebuildsTheFloorAndASecondDeathGoesHome()
		{
			var cd = Floor1();
			var first = cd.player;
			Do("tap HowToPlayDialog(Clone)/CloseButton");
			Die();
			Assert.EndsWith("Aliceはちからつき、倒れた. . .", GameObject.Find("Canvas/UICanvas(Clone)/Log").GetComponent<Text>().text);
			// Right after the death the continue dialog has not appeared yet, and the dungeon
			// music still plays.
			Assert.Null(GameObject.Find("ContinueDialog(Clone)"));
			Assert.Equal("dungeon", Music().Last());
			// These taps open nothing while the death is being shown.
			Do("tap GoTownButton", "tap MenuButton", "tap HowToPlayButton");
			Assert.Null(GameObject.Find("YesNoDialog(Clone)"));
			Assert.Null(GameObject.Find("StatusDialog(Clone)"));
			Assert.Null(GameObject.Find("HowToPlayDialog(Clone)"));
			Assert.Equal("gameOver", Music().Last());
			Assert.NotNull(GameObject.Find("Canvas/ContinueDialog(Clone)"));
			Assert.NotEqual(0f, Spin("ContinueDialog(Clone)"));

			Do("tap RevivalButton");
			Assert.Null(GameObject.Find("ContinueDialog(Clone)"));
			// Revival replaces the player object. The turn system uses the new one, which starts
			// at full HP with an empty log.
			Assert.NotSame(first, cd.player);
			Assert.Same(cd.player, PlayerTurn.Instance.Player);
			Assert.Equal(cd.player.MaxHp, cd.player.Hp);
			Assert.Equal("dungeon", Music().Last());
			Assert.Equal("", GameObject.Find("Canvas/UICanvas(Clone)/Log").GetComponent<Text>().text);

			// A second death in the same visit goes home instead of offering revival again.
			Die();
			EngineHost.RunUntilIdle();
			Assert.Equal(new[] { "dungeon", "gameOver" }, Music().TakeLast(2));
			Assert.NotNull(GameObject.Find("PlayButton"));
			Assert.Null(GameObject.Find("ContinueDialog(Clone)"));
		}

		[Fact]
		public void AfterARevivalAndARetreatTheNextVisitOffersARevivalAgainAndGivingUpAsks()
		{
			Floor1();
			Die();
			// Retreating to town after a revival resets the offer, so the next visit's death shows
			// the continue dialog again.
			Do("wait 3", "tap RevivalButton", "tap GoTownButton", "tap YesButton", "tap PlayButton");
			Die();
			Do("wait 3");
			Assert.NotNull(GameObject.Find("ContinueDialog(Clone)"));

			Do("tap GiveUpButton");
			Assert.Equal("本当に撤退しますか？", GameObject.Find("YesNoDialog(Clone)/Message").GetComponent<Text>().text);
			Do("tap NoButton");
			Assert.Null(GameObject.Find("YesNoDialog(Clone)"));
			Assert.NotNull(GameObject.Find("ContinueDialog(Clone)"));
			Do("tap GiveUpButton", "tap YesButton");
			Assert.NotNull(GameObject.Find("PlayButton"));
		}
	}
}
