/*
 * Takes a screenshot, waits for the file to appear, then posts the fixed message with the image
 * through SocialWorker.
 */
using System.Collections;
using System.IO;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using Jalrebex.Utility;
using SWorker;
using UnityEngine;

namespace Jalrebex.UI
{
	public class TwitterShareButton : MonoBehaviour
	{
		private readonly string SAVE_PATH = "screenshot.png";
		private readonly int TIME_OUT = 30;
		
		// タイトルのツイートボタンから使うとき
		public void Share()
		{
			StartCoroutine(Open());
		}

		// アクションシーンでのツイートボタンから使うとき
		public void ActionSceneShare()
		{
			// In the action scene, sharing runs only while the player is neither dead nor cleared.
			if (SimpleSingleton<CollisionDetection>.Instance.player.IsDead)
			{
				return;
			}
			if (!SimpleSingleton<CollisionDetection>.Instance.player.IsClear)
			{
				StartCoroutine(Open());
			}
		}

		private IEnumerator Open()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_CHANGE);
			var fullPath = Path.Combine(Application.persistentDataPath, SAVE_PATH);
			// The old file is deleted first, so the wait below finds the new capture rather than a
			// stale one.
			if (File.Exists(fullPath))
			{
				File.Delete(fullPath);
			}

			// The relative name is expected to land under persistentDataPath, which is the path
			// the wait checks.
			Application.CaptureScreenshot(SAVE_PATH);

			// スクリーンショットが撮りきれるまで（またはタイムアウトまで）待つ
			var count = 0;
			while (!File.Exists(fullPath))
			{
				yield return null;
				count++;
				// The count is in frames: after 31 frames without the file (about half a second at
				// 60 fps), the coroutine ends without posting.
				if (count > TIME_OUT)
				{
					yield break;
				}
			}

			SocialWorker.PostTwitter(Const.TWITTER_MESSAGE, fullPath);
		}
	}
}
