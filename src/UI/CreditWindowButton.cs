/*
 * Plays a click sound and opens the credit window under the object named Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalrebex.Sound;

namespace Jalrebex.UI
{
	/// <summary>
	/// 全シーン共通になるボタンにつけるスクリプト。
	/// ボタン専用の機能が多く乗るような場合は別の専用のスクリプトを作ってコンポジットする設計にしてください
	/// </summary>
	public class CreditWindowButton : MonoBehaviour
	{
		[SerializeField]
		private GameObject creditWindow;

		/// <summary>
		/// Opens the credit window.
		/// </summary>
		public void Open()
		{
			SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);

			// GameObject.Find returns only an active object with this exact name; if there is
			// none, this line throws.
			Transform target = GameObject.Find("Canvas").transform;
			Instantiate(creditWindow, target, false);
		}
	}
}
