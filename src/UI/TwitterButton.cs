/*
 * Opens a fixed profile page in the browser, or places the window prefab under the object named
 * "Canvas" after a button sound.
 */
using Jalrebex.Sound;
using UnityEngine;

namespace Jalrebex.UI
{
	public class TwitterButton : MonoBehaviour
	{
		[SerializeField] private GameObject twitterWindow;

		public void OpenTwitter()
		{
			Application.OpenURL("https://twitter.com/jalrebex");
		}

		public void Open()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_CHANGE);
			var canvas = GameObject.Find("Canvas").transform;
			// Passing false keeps the prefab's local layout relative to the canvas; the code
			// throws if no "Canvas" object exists.
			Instantiate(twitterWindow, canvas, false);
		}
	}
}
