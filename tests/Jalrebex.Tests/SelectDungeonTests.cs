/*
 * Exercises the tower selection screen reached from the title. It covers paging between open
 * towers, the mode switch that changes clear counts and the status bonus, and the side windows,
 * the link and the share action. Open stores a user name before start, so the title goes straight
 * to this screen. The clear round saved for each tower and mode decides which towers are open and
 * what they show.
 */
using System;
using System.IO;
using Jalrebex.Play;
using Jalrebex.UI;
using Jalrebex.Utility;
using UnityEngine;
using Xunit;

namespace Jalrebex.Tests
{
	public class SelectDungeonTests : GameTest
	{
		/// <summary>
		/// Hierarchy path prefix of the tower page clones as they appear in the scene text dump.
		/// </summary>
		private const string Page = "Canvas/DungeonView/Content/DungeonContent(Clone)/";

		[Fact]
		public void OnlyOpenTowersArePagedWithTheButtonsDisabledAtTheEnds()
		{
			Open();
			var look = Host.Look();
			Assert.Contains(Page + "TitleText: 始まりの塔\n", look);
			Assert.DoesNotContain("終わりの塔", look);
			// Tapping a disabled button is expected to throw ArgumentException, which is how both
			// ends are checked.
			Assert.Throws<ArgumentException>(() => Do("tap NextButton"));
			Assert.Throws<ArgumentException>(() => Do("tap PrevButton"));

			// Round 3 on the first tower shows 2 clears and opens the second tower.
			PlayerPrefs.SetInt("FirstDungeon_Normal_CurrentRound", 3);
			Open();
			look = Host.Look();
			Assert.Contains(Page + "TitleText: 始まりの塔\n" + Page + "Laps: 2回クリア\n", look);
			Assert.Contains(Page + "TitleText: 終わりの塔\n" + Page + "Laps: 0回クリア\n", look);
			Assert.Contains(Page + "PlayerName: Alice\n", look);
			var snap = GameObject.Find("DungeonView").GetComponent<ScrollRectSnap>();
			Assert.Throws<ArgumentException>(() => Do("tap PrevButton"));
			Do("tap NextButton");
			Assert.Equal(1, snap.hIndex);
			Assert.Throws<ArgumentException>(() => Do("tap NextButton"));
			Do("tap PrevButton");
			Assert.Equal(0, snap.hIndex);

			// the second tower played, then the data deleted: its index is past the one open tower
			Do("tap NextButton", "tap PlayButton", "tap GoTownButton", "tap YesButton", "tap DebugButton", "tap DeleteData");
			// A new name entered after the data is deleted leads back to the select screen with
			// only one tower.
			Do("tap TouchToStart", "type Canvas/EnterUserName/InputField Bob", "tap Canvas/EnterUserName/EnterButton");
			Assert.Throws<ArgumentException>(() => Do("tap PrevButton"));
			Assert.Throws<ArgumentException>(() => Do("tap NextButton"));
		}

		[Fact]
		public void TheModeChangeSwitchesClearCountsAndTheStatusBonus()
		{
			PlayerPrefs.SetInt("FirstDungeon_Normal_CurrentRound", 3);
			PlayerPrefs.SetInt("FirstDungeon_Challenge_CurrentRound", 2);
			Open();
			Do("tap DebugButton");
			// level (3-1)*1 + (2-1)*2 = 4, at 5% a level
			Assert.Contains("PlayerStatusText: +20%\n", Host.Look());
			Assert.Contains(Page + "TitleText: 始まりの塔\n" + Page + "Laps: 2回クリア\n", Host.Look());

			Do("tap ModeChangeButton");
			Assert.True(SettingPool.Instance.IsChallengeMode);
			// In Challenge mode the bonus shows +0% in red, and the lap count follows the
			// Challenge round: 2 gives 1 clear.
			Assert.Contains("PlayerStatusText: <color=red>+0%</color>\n", Host.Look());
			Assert.Contains(Page + "TitleText: 始まりの塔\n" + Page + "Laps: 1回クリア\n", Host.Look());

			Do("tap ModeChangeButton");
			Assert.False(SettingPool.Instance.IsChallengeMode);
			Assert.Contains("Laps: 2回クリア\n", Host.Look());
		}

		[Fact]
		public void TheWindowsOpenAndCloseTheLinkIsLoggedAndShareWritesAScreenshot()
		{
			Open();
			foreach (var window in new[] { "Credit", "Help", "Twitter" })
			{
				Do("tap " + window + "Button");
				Assert.NotNull(GameObject.Find("Canvas/" + window + "Window(Clone)"));
				if (window == "Twitter")
				{
					// The link is checked through printed output rather than an opened browser.
					Assert.Contains("OpenURL: https://twitter.com/", Printed(() => Do("tap TwitterWindow(Clone)/LinkButton")));
				}
				Do("tap " + window + "Window(Clone)/CloseButton");
				Assert.Null(GameObject.Find(window + "Window(Clone)"));
			}
			Do("tap HowToPlayButton");
			Assert.NotNull(GameObject.Find("Canvas/HowToPlayDialog(Clone)"));

			var screenshot = Path.Combine(DataPath, "screenshot.png");
			// A stale file with known content shows that the share action writes a new screenshot
			// over it.
			File.WriteAllText(screenshot, "old");
			Assert.Contains("with image " + screenshot, Printed(() => Do("tap ShareButton")));
			Assert.NotEqual("old", File.ReadAllText(screenshot));
		}

		private static void Open()
		{
			PlayerPrefs.SetString("UserName", "Alice");
			Start();
			Do("tap TouchToStart");
		}
	}
}
