/*
 * Generic confirmation dialog. Initialize sets the message and adds the caller's Yes and No
 * actions to the buttons, each followed by its own click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Jalrebex.Sound;

namespace Jalrebex.UI
{
	public class YesNoDialog : MonoBehaviour
	{
		[SerializeField]
		private Text message;

		[SerializeField]
		private Button yesButton;

		[SerializeField]
		private Button noButton;

		public UnityEngine.Events.UnityAction onClickYes;
		public UnityEngine.Events.UnityAction onClickNo;

		void Start()
		{
			//コライダーとのレイ判定に必要になる
			var canvas = GetComponent<Canvas>();
			var eventCamera = GameObject.Find("TapEffect");
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			// This needs an object named TapEffect with a child named Camera; the dialog then
			// renders through that camera on the UI sorting layer.
			canvas.worldCamera = eventCamera.transform.FindChild("Camera").GetComponent<Camera>();
			canvas.sortingLayerName = "UI";
		}

		public void Initialize(string _messaage,UnityEngine.Events.UnityAction yes, UnityEngine.Events.UnityAction no)
		{
			this.message.text = _messaage;
			// Listeners are only ever added, so calling Initialize twice makes each click run both
			// sets.
			yesButton.onClick.AddListener(yes);
			noButton.onClick.AddListener(no);

			yesButton.onClick.AddListener(() =>
				{
					SoundManager.Instance.PlaySe(SeType.BUTTON_POSITIVE);
				});

			noButton.onClick.AddListener(() =>
				{
					SoundManager.Instance.PlaySe(SeType.BUTTON_NEGATIVE);
				});

		}
	}
}
