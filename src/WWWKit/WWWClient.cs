/*
 * Sends one request on the owner's coroutine, as a GET when no field was added and as a POST with
 * the form otherwise. Send polls each frame and disposes the request after Timeout seconds of real
 * time. On success it calls OnDone; on error it only logs a warning. The form is kept, so added
 * fields stay for later requests.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Jalrebex.WWWKit
{
	/// <summary>
	/// WWWで通信するクライアント。データを追加したらPOST、なければGET
	/// </summary>
	public class WWWClient
	{
		// コルーチンを動かすオブジェクト
		private readonly MonoBehaviour owner;
		private WWWForm form;

		public WWWClient(MonoBehaviour owner)
		{
			this.owner = owner;
		}

		public string URL { get; set; }

		/// <summary>
		/// タイムアウト(秒)
		/// </summary>
		public float Timeout { get; set; }

		/// <summary>
		/// 通信に成功した時に呼ばれる
		/// </summary>
		public UnityAction<WWW> OnDone { get; set; }

		public void AddData(string key, string value)
		{
			if (form == null)
			{
				form = new WWWForm();
			}
			form.AddField(key, value);
		}

		public void Request()
		{
			owner.StartCoroutine(Send(form == null ? new WWW(URL) : new WWW(URL, form)));
		}

		private IEnumerator Send(WWW www)
		{
			var limit = Time.realtimeSinceStartup + Timeout;
			while (!www.isDone)
			{
				if (Time.realtimeSinceStartup > limit)
				{
					Debug.LogWarning("Timeout: " + URL);
					www.Dispose();
					yield break;
				}
				yield return null;
			}
			if (string.IsNullOrEmpty(www.error))
			{
				OnDone(www);
			}
			else
			{
				Debug.LogWarning(www.error + ": " + URL);
			}
			www.Dispose();
		}
	}
}
