/*
 * Plays the button sound and adds a new help window instance under the root canvas on every Open
 * call, keeping the prefab's local layout.
 */
using Jalrebex.Sound;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.UI
{
	public class HelpButton : MonoBehaviour
	{
		[SerializeField]
		GameObject helpPrefab;

		[SerializeField]
		Canvas root;

		public void Open()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_CHANGE);
			GameObject.Instantiate(this.helpPrefab, this.root.transform, false);
		}
	}
}
