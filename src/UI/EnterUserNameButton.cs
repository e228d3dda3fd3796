/*
 * Passes a typed user name to OnEnter after hiding its canvas; an empty field is ignored, but
 * spaces alone still pass.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalrebex.Sound;

namespace Jalrebex.UI
{
	public class EnterUserNameButton : MonoBehaviour
	{
		[SerializeField]
		private InputField input;

		[SerializeField]
		private Canvas canvas;

		/// <summary>
		/// The default is a no-op, so Invoke works even when nobody has subscribed.
		/// </summary>
		public UnityEngine.Events.UnityAction<string> OnEnter = (string userName) =>
		{
		};

		public void Enter()
		{

			if (input.text == string.Empty)
			{
				return;
			}

			this.canvas.gameObject.SetActive(false);

			OnEnter.Invoke(input.text);
		}
	}
}
