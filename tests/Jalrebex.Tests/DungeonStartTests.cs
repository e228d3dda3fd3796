/*
 * Starts the game from the title, names the player and plays the first tower. It checks the floor
 * intro, the music, the header counters and HP, and that floor settings changed at run time govern
 * the next floor generated.
 */
using Jalrebex.Dungeon;
using Jalrebex.Play;
using Jalrebex.Scenes;
using Jalrebex.Sound;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jalrebex.Tests
{
	public class DungeonStartTests : GameTest
	{
		[Fact]
		public void PlayBuildsFloorOneAndShowsTheFloorIntroForAWhile()
		{
			Start();
			Do("tap TouchToStart", "type Canvas/EnterUserName/InputField Alice", "tap Canvas/EnterUserName/EnterButton");
			// The click is invoked directly and the clock is stepped by hand, so the intro is seen
			// at 1.5 s and is gone 2 s later.
			GameObject.Find("PlayButton").GetComponent<Button>().onClick.Invoke();
			EngineHost.Run(1.5f);
			Assert.Contains("HierarchyDialog(Clone)/FloorText: 1F\n", Host.Look());
			Assert.Equal("dungeon", SoundManager.Instance.GetComponent<AudioSource>().clip.name);

			EngineHost.Run(2f);
			var look = Host.Look();
			Assert.DoesNotContain("HierarchyDialog", look);
			Assert.Contains("Canvas/FloorCountText: 1F\nCanvas/RoundCountText: 1周目\n", look);
			Assert.Contains("HpBarBackground/NowHp: 30\nCanvas/UICanvas(Clone)/Header/HpBarBackground/MaxHp: 30\n", look);
			Assert.Contains("@", look);
			Assert.Equal(1, DungeonManager.Instance.FloorCount);
			Assert.Equal("FirstDungeon", DungeonManager.Instance.CurrentDungeonSetting.FileName);

			// A floor set to hold no enemies and no items holds none.
			DungeonManager.Instance.CurrentDungeonSetting.GenerateSettings[0].Set("enemyCount", 0).Set("itemCount", 0);
			// The changed setting takes effect when the floor is built again, here on the next
			// visit.
			Do("tap GoTownButton", "tap YesButton", "tap PlayButton");
			Assert.Empty(CollisionDetection.Instance.enemy);
			Assert.Empty(CollisionDetection.Instance.item);
		}
	}
}
