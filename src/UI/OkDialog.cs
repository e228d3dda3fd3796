/*
 * Shows a message with one OK button. Pressing it plays a sound, runs the given callback and then
 * destroys the dialog's whole object.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalrebex.Sound;

namespace Jalrebex.UI
{
	public class OkDialog : MonoBehaviour
	{
		[SerializeField]
		private Text message;

		[SerializeField]
		private Button okButton;

		/// <summary>
		/// OKを押すとonOkを呼んで閉じる
		/// </summary>
		public void Initialize(string _message, UnityEngine.Events.UnityAction onOk)
		{
			this.message.text = _message;
			okButton.onClick.AddListener(() =>
				{
					SoundManager.Instance.PlaySe(SeType.BUTTON_POSITIVE);
					onOk();
					Destroy(gameObject);
				});
		}
	}
}
