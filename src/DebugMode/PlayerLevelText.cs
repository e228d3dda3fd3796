/*
 * Shows SettingPool's PlayerLevel as text, once on Start and again whenever UpdateText is called,
 * as ChangeRoundCount does after writing a round count.
 */
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.DebugMode
{
    public class PlayerLevelText : MonoBehaviour
    {
        [SerializeField]
        Text playerLevelText;

        void Start()
        {
            this.UpdateText();
        }

        public void UpdateText()
        {
            this.playerLevelText.text = SingletonMonoBehaviour<SettingPool>.Instance.PlayerLevel.ToString();
        }
    }
}
