/*
 * Destroys the assigned root, so the whole dialog closes and not just this button.
 */
using UnityEngine;
using Jalrebex.Sound;

namespace Jalrebex.UI
{
	public class HowToPlayCloseButton : MonoBehaviour
	{
		[SerializeField]
		private GameObject root;

		public void Close ()
		{
			SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
			Destroy (root);
		}
	}
}
