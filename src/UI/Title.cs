/*
 * Starts the title BGM, then reacts to the first touch only: it either opens the name canvas or
 * fades into SelectDungeon. The canvas opens only when SharedProperty marks a first start and
 * AccountManager's user name is empty. Entering a name stores it and takes the same path, which
 * clears the first-start flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Jalrebex.Sound;
using Jalrebex.Utility;

namespace Jalrebex.UI
{
	/// <summary>
	/// タイトル画面。タッチで始め、名前がなければ一度だけ入力してもらう
	/// </summary>
	public class Title : MonoBehaviour
	{
		[SerializeField]
		private EnterUserNameButton enterUserNameButton;

		// 名前入力のキャンバス (最初は非表示)
		[SerializeField]
		private Canvas userNameCanvas;

		private bool isTouched;

		private void Start()
		{
			SoundManager.Instance.PlayBgm(BgmType.TITLE);
			enterUserNameButton.OnEnter = (string userName) =>
			{
				AccountManager.Instance.UserName = userName;
				GoSelectDungeon();
			};
		}

		/// <summary>
		/// 画面をタッチした時に呼ばれる
		/// </summary>
		public void TouchToStart()
		{
			if (isTouched)
			{
				return;
			}
			// Set before any branch, so later touches do nothing even while the name canvas is
			// open.
			isTouched = true;
			SoundManager.Instance.PlaySe(SeType.TOUCH_START);

			// 初回起動(データ削除後も)で名前がなければ入力してもらう
			if (SimpleSingleton<SharedProperty>.Instance.IsFirstStart && AccountManager.Instance.UserName == string.Empty)
			{
				userNameCanvas.gameObject.SetActive(true);
				return;
			}
			GoSelectDungeon();
		}

		private void GoSelectDungeon()
		{
			SimpleSingleton<SharedProperty>.Instance.IsFirstStart = false;
			Fader.Instance.Play(() => SceneManager.LoadScene("SelectDungeon"));
		}
	}
}
