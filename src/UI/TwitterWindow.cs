/*
 * Opens a fixed Twitter profile address with Application.OpenURL.
 */
using UnityEngine;

namespace Jalrebex.UI
{
    public class TwitterWindow : MonoBehaviour
    {

        public void OpenTwitter()
        {
            Application.OpenURL("https://twitter.com/sample_studio");
        }
    }
}
