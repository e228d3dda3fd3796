/*
 * Drives the in-dungeon menu UI through scripted taps and checks what the scene holds afterwards:
 * the retreat confirmation, the status dialog text and the paged how-to-play dialog. Each test
 * starts from the first floor that the shared base sets up. Results are read back through
 * GameObject.Find on clone names, so a dialog counts as closed once its clone can no longer be
 * found.
 */
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jalrebex.Tests
{
	public class MenuTests : GameTest
	{
		/// <summary>
		/// Reads the string of the Text component on the object at a hierarchy path;
		/// GameObject.Find returns null for a missing path, so the chained call throws, and this
		/// helper suits only objects that must exist.
		/// </summary>
		private static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

		[Fact]
		public void TheTownButtonAsksAndYesGoesHomeWhileNoClosesTheDialog()
		{
			Floor1();
			Do("tap GoTownButton");
			Assert.Equal("撤退しますか？", Text("YesNoDialog(Clone)/Message"));
			Do("tap NoButton");
			Assert.Null(GameObject.Find("YesNoDialog(Clone)"));
			Assert.NotNull(GameObject.Find("FloorCountText"));

			Do("tap GoTownButton", "tap YesButton");
			Assert.Null(GameObject.Find("FloorCountText"));
			Assert.NotNull(GameObject.Find("PlayButton"));
			// After the return to town the fader panel must end fully transparent (alpha 0), or
			// the title screen would stay covered.
			Assert.Equal(0f, GameObject.Find("Fader/Panel").GetComponent<Image>().color.a);
		}

		[Fact]
		public void TheStatusDialogShowsThePlayersCurrentStatusAndSkills()
		{
			var cd = Floor1();
			var p = cd.player;
			p.AddSkill(new HawkEye());
			p.ChangeStatusBonus(Status.StatusType.ATK, Status.ChangeType.POINT, 3);
			p.SufferDamage(cd.enemy[0], 5);
			Do("tap MenuButton");
			// The HP line reads 25 of 30 after the 5 damage taken above, and the attack line
			// includes the 3-point bonus.
			Assert.Equal("Alice  Lv.1\n最大HP 25/30\n攻撃力 7\n防御力 1\nクリティカル 6\n命中率 93\n回避率 0", Text("StatusDialog(Clone)/StatusText"));
			Assert.Equal("鷹の目：素敵な説明", Text("StatusDialog(Clone)/SkillText"));

			Do("tap StatusDialog(Clone)/CloseButton");
			Assert.Null(GameObject.Find("StatusDialog(Clone)"));
			p.AddSkill(new BloodSucker());
			Do("tap MenuButton");
			Assert.Equal("鷹の目：素敵な説明\n吸血：素敵な説明", Text("StatusDialog(Clone)/SkillText"));
		}

		[Fact]
		public void HowToPlayOpensOnTheFirstVisitOnlyPagesWithinItsPagesAndReopensFromItsButton()
		{
			Floor1();
			var snap = GameObject.Find("Canvas/UICanvas(Clone)/HowToPlayDialog(Clone)").GetComponentInChildren<ScrollRectSnap>();
			Assert.Equal(3, snap.transform.Find("Content").childCount);
			Do("tap HowToPlayDialog(Clone)/NextButton");
			Assert.Equal(1, snap.hIndex);
			// The dialog has three pages, so two more Next taps from page 1 stop at index 2, the
			// last page, instead of wrapping.
			Do("tap HowToPlayDialog(Clone)/NextButton", "tap HowToPlayDialog(Clone)/NextButton");
			Assert.Equal(2, snap.hIndex);
			Do("tap HowToPlayDialog(Clone)/PrevButton");
			Assert.Equal(1, snap.hIndex);
			Do("tap HowToPlayDialog(Clone)/CloseButton");
			Assert.Null(GameObject.Find("HowToPlayDialog(Clone)"));

			// A later floor visit in the same run does not open the dialog again, and the button
			// reopens it at page 0.
			Do("tap GoTownButton", "tap YesButton", "tap PlayButton");
			Assert.Null(GameObject.Find("HowToPlayDialog(Clone)"));
			Do("tap HowToPlayButton");
			Assert.Equal(0, GameObject.Find("Canvas/UICanvas(Clone)/HowToPlayDialog(Clone)").GetComponentInChildren<ScrollRectSnap>().hIndex);
		}
	}
}
