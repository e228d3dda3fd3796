/*
 * Each press plays a sound, flips SettingPool's challenge-mode flag and then runs every listener
 * added through the static AddListener. The chain starts as a no-op, so it is never null even with
 * no listeners. Being static, it is shared by all instances and outlives scene loads until
 * RemoveListener drops a listener.
 */
using UnityEngine;
using UnityEngine.Events;
using Jalrebex.Sound;
using Jalrebex.Utility;

namespace Jalrebex.UI
{
	/// <summary>
	/// 通常モードと挑戦モードを切り替えるボタン
	/// </summary>
	public class ModeChangeButton : MonoBehaviour
	{
		/// <summary>
		/// モードが切り替わった時に呼ばれる処理
		/// </summary>
		private static UnityAction onChangeMode = () => { };

		public static void AddListener(UnityAction listener)
		{
			onChangeMode += listener;
		}

		public static void RemoveListener(UnityAction listener)
		{
			onChangeMode -= listener;
		}

		public void ChangeMode()
		{
			SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
			SettingPool.Instance.IsChallengeMode = !SettingPool.Instance.IsChallengeMode;
			onChangeMode();
		}
	}
}
