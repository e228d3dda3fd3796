/*
 * Debug reset that wipes every PlayerPrefs key and flags the next run as a first start, then fades
 * the screen in, loads the Title scene and fades back out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Jalrebex.Utility;
using Jalrebex.UI;

namespace Jalrebex.DebugMode
{
    public class DeleteData : MonoBehaviour
    {
        [SerializeField]
        Title title;

        public void Execute()
        {
            PlayerPrefs.DeleteAll();
            SimpleSingleton<SharedProperty>.Instance.IsFirstStart = true;

            SingletonMonoBehaviour<Fader>.Instance.FadeIn(() =>
            {
                SceneManager.LoadScene("Title");
				SingletonMonoBehaviour<Fader>.Instance.FadeOut(() =>
				{
				});
            });
        }
    }
}
