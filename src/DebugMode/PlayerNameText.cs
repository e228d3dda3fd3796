/*
 * Shows the name saved under the UserName PlayerPrefs key on Start or on UpdateText, or an empty
 * string when none is saved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.DebugMode
{
    public class PlayerNameText : MonoBehaviour
    {
        [SerializeField]
        Text playerNameText;

        void Start()
        {
            this.UpdateText();
        }

        public void UpdateText()
        {
            this.playerNameText.text = PlayerPrefs.GetString("UserName", string.Empty);
        }
    }
}
