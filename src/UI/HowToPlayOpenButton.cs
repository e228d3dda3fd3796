/*
 * Opens the how-to-play dialog in two scenes. Open parents it under the object named Canvas, while
 * OpenActionScene parents it under UICanvas(Clone), and only while the player is alive and has not
 * cleared.
 */
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using UnityEngine;

namespace Jalrebex.UI
{
	/// <summary>
	/// 全シーン共通になるボタンにつけるスクリプト。
	/// ボタン専用の機能が多く乗るような場合は別の専用のスクリプトを作ってコンポジットする設計にしてください
	/// </summary>
	public class HowToPlayOpenButton : MonoBehaviour
	{
		[SerializeField]
		private GameObject howToPlayDialogPrefab;

		/// <summary>
		/// ホームシーン用、呼び出す関数
		/// </summary>
		public void Open()
		{
			SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
			GameObject target = GameObject.Find("Canvas");
			Instantiate(howToPlayDialogPrefab, target.transform, false);
		}

		/// <summary>
		/// アクションシーン用、呼び出す関数
		/// </summary>
		public void OpenActionScene()
		{
			if (CollisionDetection.Instance.player.IsDead)
			{
				return;
			}

			if (CollisionDetection.Instance.player.IsClear != true) {
				SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
				// Unity appends (Clone) to the names of instantiated objects, so this finds a
				// runtime copy of a prefab named UICanvas.
				GameObject target = GameObject.Find("UICanvas(Clone)");
				Instantiate(howToPlayDialogPrefab, target.transform, false);
			}
		}
	}
}
