/*
 * Builds the how-to-play pages in Awake, one Image per sprite under the content object, and tells
 * ScrollRectSnap how many pages there are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.UI
{
	public class HowToPlayDialog : MonoBehaviour
	{
		[SerializeField]
		private List<Sprite> spriteList;

		[SerializeField]
		private GameObject content;

		[SerializeField]
		private Image howToPlayContentPrefab;

		[SerializeField]
		private ScrollRectSnap scrollRectSnap;

		[SerializeField]
		private Button nextButton;

		[SerializeField]
		private Button prevButton;

		// Use this for initialization
		private void Awake()
		{
			//スプライトの数だけ作成する
			foreach (Sprite sprite in spriteList)
			{
				Image obj = Instantiate(howToPlayContentPrefab, content.transform, false);
				obj.sprite = sprite;
			}

			//作成したパネルに合わせて表示項目数を変更
			scrollRectSnap.horizontalPages = spriteList.Count;
		}

		/// <summary>
		/// ボタンを有効にする
		/// </summary>
		public void UpdateButton()
		{
			// Both buttons are made interactable again; nothing in this class disables either one.
			nextButton.interactable = true;
			prevButton.interactable = true;
		}
	}
}
