/*
 * Reacts to a communication failure by spawning an OK dialog from the prefab; confirming it loads
 * the Title scene and starts a fade-out with an empty callback.
 */
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Jalrebex.Utility;
using Jalrebex.UI;

namespace Jalrebex.Network 
{
    /// <summary>
    /// 何処かで通信エラーが起こったら このクラスに処理をさせる
    /// </summary>
    public class NetworkErrorHandler : SingletonMonoBehaviour<NetworkErrorHandler>
    {
        [SerializeField]
        private GameObject okDialogPrefab;

        public NetworkErrorHandler() {}

        public void Handle()
        {
            var dialogObj = GameObject.Instantiate(okDialogPrefab);
            OkDialog dialog = dialogObj.GetComponent<OkDialog>();
            // The message says a communication error occurred and the game returns to the title.
            dialog.Initialize("通信エラーが発生しました。\nタイトルに戻ります。", () =>
            {
                SceneManager.LoadScene("Title");
                Fader.Instance.FadeOut(() => { });
            });
        }
    }
}
