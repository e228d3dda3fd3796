/*
 * Tests moving between floors. It covers the two-skill choice on the stairs, the boss floor's
 * music, banner and hidden stairs, and the clear of a tower's last floor, which records the clear,
 * shows the result and ranks up or opens towers. ToStairs, Climb and KillTheBoss move the game
 * along by removing enemies, stepping onto the stairs and taking the first prize.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Jalrebex.Character;
using Jalrebex.Dungeon;
using Jalrebex.Input;
using Jalrebex.Play;
using Jalrebex.Sound;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jalrebex.Tests
{
	public class FloorTests : GameTest
	{
		private static readonly Direction[] Dirs = { Direction.UP, Direction.DOWN, Direction.LEFT, Direction.RIGHT };

		private static AudioClip Bgm() => SoundManager.Instance.GetComponent<AudioSource>().clip;

		private static string Floor() => GameObject.Find("FloorCountText").GetComponent<Text>().text;

		// The enemies are removed and the player steps onto the stairs from a tile next to them.
		private static Direction ToStairs()
		{
			var cd = CollisionDetection.Instance;
			cd.enemy.ToList().ForEach(e => e.Kill());
			// The first walkable tile, with its direction, whose neighbour in that direction is
			// the stairs.
			var (from, dir) = cd.walkableTiles.SelectMany(t => Dirs.Select(d => (t, d))).First(p => cd.GetTileFromDirection(p.t, p.d).Equals(cd.stairs));
			cd.player.ChangePosition(from.x, from.y);
			Do("drag " + dir.ToString().ToLower());
			return dir;
		}

		private static void Climb(int floors)
		{
			for (int i = 0; i < floors; i++)
			{
				ToStairs();
				// Each pass takes the first of the two prizes and goes up one floor.
				Do("tap GachaBox0", "tap NextFloorButton");
			}
		}

		private static Enemy KillTheBoss(CollisionDetection cd)
		{
			var boss = cd.enemy.Single(e => e.IsBoss);
			boss.SufferDamage(cd.player, boss.Hp);
			return boss;
		}

		[Fact]
		public void TheStairsOfferTwoSkillsCancelStaysAndTheChosenSkillGoesToTheNextFloor()
		{
			var cd = Floor1();
			var dir = ToStairs();
			EngineHost.Run(1f);
			Assert.NotEqual(0f, Spin("LevelUpDialog(Clone)"));
			var prizes = DungeonManager.Instance.PrizeList;
			Assert.Equal(2, prizes.Count);
			Assert.Contains("Canvas/LevelUpDialog(Clone)/SkillName: \n", Host.Look());
			// Tapping NextFloorButton before a box is picked throws.
			Assert.Throws<ArgumentException>(() => Do("tap NextFloorButton"));

			Do("tap GachaBox1");
			Assert.EndsWith(" " + prizes[1].Skill.SkillName, GameObject.Find("SkillName").GetComponent<Text>().text);
			Assert.Equal(prizes[1].Skill.Description, GameObject.Find("SkillInfo").GetComponent<Text>().text);
			Do("tap CancelButton");
			Assert.Null(GameObject.Find("LevelUpDialog(Clone)"));
			// Cancel leaves the player on the stairs tile, but no longer counted as on the stairs,
			// and still on 1F.
			Assert.True(cd.player.Equals(cd.stairs));
			Assert.False(cd.player.IsStair);
			Assert.Equal("1F", Floor());

			// Dirs pairs opposites (up, down, left, right), so (int)dir ^ 1 turns 0 into 1 and 2
			// into 3, the reverse direction. The player steps off the stairs and back, which opens
			// the dialog again.
			Do("drag " + Dirs[(int)dir ^ 1].ToString().ToLower(), "drag " + dir.ToString().ToLower());
			Assert.NotNull(GameObject.Find("Canvas/LevelUpDialog(Clone)"));
			var skills = cd.player.skillList.Count;
			Do("tap GachaBox0", "tap NextFloorButton");
			Assert.Equal("2F", Floor());
			Assert.Null(GameObject.Find("LevelUpDialog(Clone)"));
			Assert.Contains(prizes[0].Skill, cd.player.skillList);
			Assert.Equal(skills + 1, cd.player.skillList.Count);
			// Going up raises the level to 2 and the HP from 30 to 35.
			Assert.Equal((2, 35), (cd.player.Status.Level, cd.player.Hp));
			Assert.Contains($"「{prizes[0].Skill.SkillName}」のスキルをゲットした！", Log());
			Assert.Contains(SoundManager.Instance.gameObject.GetComponents<AudioSource>(), s => s.playedClips.Any(c => c.name == "nextFloor"));
			Assert.Equal("dungeon", Bgm().name);
		}

		[Fact]
		public void TheBossFloorHasABossItsMusicAndBannerAndItsStairsAppearWhereTheBossFalls()
		{
			var cd = Floor1();
			Climb(1);
			ToStairs();
			Do("tap GachaBox0");
			// The click is invoked directly, so the 4 s run catches the boss banner while it still
			// shows.
			GameObject.Find("NextFloorButton").GetComponent<Button>().onClick.Invoke();
			EngineHost.Run(4f);
			var banner = GameObject.Find("BossFloorText");
			Assert.True(banner.GetComponent<Image>().enabled);
			EngineHost.RunUntilIdle();
			Assert.False(banner.GetComponent<Image>().enabled);
			Assert.Equal(-600f, banner.transform.localPosition.x);

			Assert.Equal("3F", Floor());
			Assert.Equal(Color.red, GameObject.Find("FloorCountText").GetComponent<Text>().color);
			Assert.Equal("boss", Bgm().name);
			Assert.True(SoundManager.Instance.GetComponent<AudioSource>().isPlaying);
			// The boss floor's stairs start disabled, and no ">" is shown until the boss falls.
			Assert.False(cd.stairs.Enabled);
			Assert.DoesNotContain(">", Host.Look());
			var boss = cd.enemy.Single(e => e.IsBoss);
			Assert.StartsWith("ボス", boss.CharacterName);
			Assert.NotNull(boss.transform.Find("boss_mark(Clone)"));
			Assert.Contains(boss.MaxHp, new[] { 12, 18 });
			Assert.Equal(boss.MaxHp, boss.Hp);

			cd.enemy.Where(e => e != boss).ToList().ForEach(e => e.Kill());
			// FreeRow gives a tile with free floor on both sides, so the boss fits to the right of
			// the player.
			var at = FreeRow(cd);
			cd.player.ChangePosition(at.x, at.y);
			boss.ChangePosition(at.x + 1, at.y);
			cd.player.ChangeStatusBonus(Status.StatusType.HIT, Status.ChangeType.POINT, 100);
			var name = boss.CharacterName;
			// At most ten touches, stopping once the boss has left the enemy list.
			for (int i = 0; i < 10 && cd.enemy.Contains(boss); i++)
			{
				Do("touch");
			}
			Assert.Contains(name + "を倒した！", Log());
			Assert.True(cd.stairs.Enabled);
			// The stairs appear on the tile where the boss stood.
			Assert.Equal((at.x + 1, at.y), (cd.stairs.x, cd.stairs.y));
			Assert.True(cd.stairs.gameObject.activeSelf);
			Assert.Contains(">", Host.Look());
		}

		[Fact]
		public void TheLastFloorsStairsClearTheTowerRecordItShowTheResultAndGoHome()
		{
			var cd = Floor1();
			Climb(2);
			KillTheBoss(cd);
			ToStairs();
			Assert.Equal("clear", Bgm().name);
			Assert.EndsWith("ダンジョンクリア！", Log());
			// The first clear moves this tower's normal round to 2, and the single stored record
			// carries ClearedRound 2.
			Assert.Equal(2, PlayerPrefs.GetInt("FirstDungeon_Normal_CurrentRound"));
			var record = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataPath, "ncmb", "DungeonResult.json"))).RootElement.EnumerateArray().Single();
			Assert.Equal(("FirstDungeon", 2, "Normal"), (record.GetProperty("DungeonName").GetString(), record.GetProperty("ClearedRound").GetInt32(), record.GetProperty("DungeonMode").GetString()));
			var look = Host.Look();
			Assert.Contains("ResultWindow1/DungeonName: 始まりの塔\n", look);
			Assert.Contains("TowerLevelup/Rank: 1\n", look);
			Assert.Contains("TowerLevelup/RankUp: ランク+1\n", look);
			// The first clear ranks the tower up by 1 and opens the second tower.
			Assert.Contains("TowerOpen/TowerName: 終わりの塔が\n", look);
			Assert.NotEqual(0f, Spin("ResultWindow(Clone)"));

			Do("tap ResultWindow1/NextButton");
			Assert.Null(GameObject.Find("ResultWindow1"));
			Do("tap HomeButton");
			look = Host.Look();
			Assert.Contains("TitleText: 始まりの塔\nCanvas/DungeonView/Content/DungeonContent(Clone)/Laps: 1回クリア\n", look);
			Assert.Contains("TitleText: 終わりの塔\n", look);
		}

		[Fact]
		public void AChallengeClearOfTheLastTowerRanksUpByItsBonusAndOpensNoTower()
		{
			// Round 2 of the first tower is preset. The mode change and NextButton then select the
			// second tower in challenge mode.
			PlayerPrefs.SetInt("FirstDungeon_Normal_CurrentRound", 2);
			var cd = Floor1("tap ModeChangeButton", "tap NextButton");
			Assert.Equal("終わりの塔", DungeonManager.Instance.CurrentDungeonSetting.DisplayName);
			Climb(2);
			// This tower's third floor is an ordinary one with enabled stairs; its boss waits on
			// 4F.
			Assert.Equal(("3F", "dungeon"), (Floor(), Bgm().name));
			Assert.True(cd.stairs.Enabled);
			Climb(1);
			Assert.Equal(("4F", "boss"), (Floor(), Bgm().name));
			KillTheBoss(cd);
			ToStairs();
			Assert.Equal(2, PlayerPrefs.GetInt("LastDungeon_Challenge_CurrentRound"));
			// Only the challenge round changes. The normal round stays at its default of 1.
			Assert.Equal(1, PlayerPrefs.GetInt("LastDungeon_Normal_CurrentRound", 1));
			var look = Host.Look();
			Assert.Contains("ResultWindow1/DungeonName: 終わりの塔\n", look);
			Assert.Contains("TowerLevelup/Rank: 5\n", look);
			Assert.Contains("TowerLevelup/RankUp: ランク+4\n", look);
			Assert.DoesNotContain("TowerOpen", look);
		}
	}
}
