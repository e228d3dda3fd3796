/*
 * Shows the player's level bonus as a percentage, refreshing it on Start and whenever the mode
 * change button fires.
 */
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.DebugMode
{
    public class PlayerStatusText : MonoBehaviour
    {
        [SerializeField]
        Text playerStatusText;

        void Start()
        {
            this.UpdateText();
            // The listener is registered on the ModeChangeButton type and removed again in
            // OnDestroy, so it does not outlive this component.
            UI.ModeChangeButton.AddListener(this.UpdateText);
        }

        void OnDestroy()
        {
            UI.ModeChangeButton.RemoveListener(this.UpdateText);
        }

        public void UpdateText()
        {
            if (SingletonMonoBehaviour<SettingPool>.Instance.IsChallengeMode)
            {
                this.playerStatusText.text = "<color=red>+0%</color>";
            }
            else
            {
                // Multiplication binds before concatenation, so level 3 with a 5 percent bonus
                // gives "+15%".
                this.playerStatusText.text = "+" + SingletonMonoBehaviour<SettingPool>.Instance.PlayerLevel * SingletonMonoBehaviour<SettingPool>.Instance.PlayerLevelBonusPercent + "%";
            }
        }
    }
}
