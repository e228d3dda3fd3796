/*
 * Debug control that overwrites the saved current round of a chosen dungeon. The dropdown index
 * picks a dungeon file name, and the typed number is written to PlayerPrefs under that dungeon's
 * round key for the current mode. Clear results for the same name and mode are then updated, and
 * the shown player level is refreshed.
 */
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.DebugMode
{
    public class ChangeRoundCount : MonoBehaviour
    {
        [SerializeField]
        Dropdown dropdown;

        [SerializeField]
        InputField input;

        [SerializeField]
        PlayerLevelText playerLevelText;

        public void Change()
        {
            var dungeonFileName = string.Empty;

            // The dropdown index is compared with DungeonFileType values, and any index other than
            // First or Last selects the Debug file.
            switch(this.dropdown.value)
            {
                case (int)DungeonFileType.First:
                    dungeonFileName = "FirstDungeon";
                    break;
                case (int)DungeonFileType.Last:
                    dungeonFileName = "LastDungeon";
                    break;
                default:
                    dungeonFileName = "Debug";
                    break;
            }

            // Empty text leaves everything unchanged, while non-numeric text makes int.Parse throw
            // before anything is written.
            if (this.input.text == string.Empty)
            {
                return;
            }

            PlayerPrefs.SetInt(new DungeonData(dungeonFileName, SingletonMonoBehaviour<SettingPool>.Instance.DungeonMode).CurrentRoundKey, int.Parse(this.input.text));
            SimpleSingleton<DungeonDataManager>.Instance.UpdateClearResult(dungeonFileName, SingletonMonoBehaviour<SettingPool>.Instance.DungeonMode);
            this.playerLevelText.UpdateText();
        }
    }
}
