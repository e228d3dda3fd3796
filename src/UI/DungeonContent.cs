/*
 * Fills one dungeon card from its setting and from the save data for the current mode, and
 * refreshes it whenever ModeChangeButton reports a mode change.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalrebex.Utility;
using Jalrebex.Dungeon;

namespace Jalrebex.UI
{
	public class DungeonContent : MonoBehaviour
	{
		[SerializeField]
		private Text playerName;

		[SerializeField]
		private Text titleText;

		[SerializeField]
		private Image titleImage;

		[SerializeField]
		private Image towerImage;

		[SerializeField]
		private Text laps;

		public DungeonSetting setting;

		// Use this for initialization
		void Start()
		{
			Load();
			ModeChangeButton.AddListener(Load);
		}

		private void OnDestroy()
		{
			// Removing the listener on destroy keeps later mode changes from calling Load on a
			// destroyed card.
			ModeChangeButton.RemoveListener(Load);
		}

		private void Load()
		{
			DungeonData data = new DungeonData(setting.FileName, SettingPool.Instance.DungeonMode);

			// The text shows CurrentRound minus one, so round 3 is displayed as 2 clears.
			this.laps.text = (data.CurrentRound - 1).ToString() + "回クリア";

			this.titleText.text = setting.DisplayName;

			this.titleImage.sprite = setting.TitleSprite(SettingPool.Instance.DungeonMode);

			this.playerName.text = AccountManager.Instance.UserName;

			this.towerImage.sprite = setting.DungeonIcon(SettingPool.Instance.DungeonMode);
		}
	}
}
