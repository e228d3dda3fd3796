/*
 * Fills the two text fields from CollisionDetection.Instance.player and then shows the dialog. The
 * status text gets name and level, then HP as current/max, then the other stats one per line. The
 * skill text lists each skill as name and description.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalrebex.Character;
using Jalrebex.Dungeon;

namespace Jalrebex.UI.Action
{
	/// <summary>
	/// プレイヤーのステータスとスキルを表示するダイアログ
	/// (非アクティブで生成され、OpenDialogで表示される)
	/// </summary>
	public class StatusDialog : MonoBehaviour
	{
		[SerializeField]
		private Text statusText;

		[SerializeField]
		private Text skillText;

		public void OpenDialog()
		{
			Player player = CollisionDetection.Instance.player;

			statusText.text = string.Join("\n", new[] {
				player.CharacterName + "  Lv." + player.Status.Level,
				Status.StatusType.MAX_HP.StatusName() + " " + player.Hp + "/" + player.MaxHp,
				Status.StatusType.ATK.StatusName() + " " + player.Atk,
				Status.StatusType.DEF.StatusName() + " " + player.Def,
				Status.StatusType.CRI.StatusName() + " " + player.Cri,
				Status.StatusType.HIT.StatusName() + " " + player.Hit,
				Status.StatusType.AVO.StatusName() + " " + player.Avo,
			});
			// With an empty skill list this gives an empty string, so the skill text is cleared
			// rather than left over from the last opening.
			skillText.text = string.Join("\n", player.skillList.Select(s => s.SkillName + "：" + s.Description));

			gameObject.SetActive(true);
		}
	}
}
