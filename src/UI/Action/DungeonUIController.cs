/*
 * Builds the dungeon UI canvas in Awake and opens the how-to-play dialog on it only on the first
 * dungeon visit, storing a flag in PlayerPrefs so it does not open again.
 */
using UnityEngine;


namespace Jalrebex.UI.Action
{
	public class DungeonUIController : MonoBehaviour
	{
		[SerializeField]
		private GameObject uiCanvas;

		[SerializeField]
		private Canvas canvas;

		[SerializeField]
		private GameObject howToPlayDialogPrefab;

		private void Awake()
		{
			GameObject obj = Instantiate(uiCanvas, this.transform, false);
			// The serialized field is replaced with the clone's Canvas, and Start depends on this
			// when it parents the dialog.
			canvas = obj.GetComponent<Canvas>();
		}

		private void Start()
		{
			OpenHowtoPlay();
		}

		private void OpenHowtoPlay()
		{
			//初めてアクションシーンを開始した場合、チュートリアルを開く処理
			int show = PlayerPrefs.GetInt("ShowHotToPlayDungeon", 0);
			if (show == 0)
			{
				Instantiate(howToPlayDialogPrefab, canvas.transform, false);

				PlayerPrefs.SetInt("ShowHotToPlayDungeon", 1);

				PlayerPrefs.Save();
			}
		}
	}
}
