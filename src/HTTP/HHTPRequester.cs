/*
 * Sends GET or POST requests through a WWWClient and parses the response text into T with
 * JsonUtility before handing it to the caller's callback. It is one component kept alive across
 * scene loads. Each request builds a fresh client with the fixed timeout value, so settings do not
 * carry over from one call to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using Jalrebex.WWWKit;

namespace Jalrebex.HTTP
{
	public sealed class HHTPRequester : SingletonMonoBehaviour<HHTPRequester>
	{
		/// <summary>
		/// Holds the most recent client; each Post or Get replaces it.
		/// </summary>
		private WWWClient mClient;
		private float timeout = 3f;

		protected override void Awake()
		{
			// Any copy that is not the registered instance removes only this component.
			if (this != Instance)
			{
				Destroy(this);
				return;
			}

			DontDestroyOnLoad(this);
		}

		public void Post<T>(string url, Dictionary<string, string> post, UnityEngine.Events.UnityAction<T> callback)
		{
			mClient = new WWWClient(this);
			mClient.URL = url;
			// post must not be null, or the foreach throws before any request is made.
			foreach (var data in post)
			{
				mClient.AddData(data.Key, data.Value);
			}
			mClient.Timeout = timeout;
			mClient.OnDone = (WWW www) => { callback(JsonUtility.FromJson<T>(www.text)); };
			mClient.Request();
		}

		public void Get<T>(string url, UnityEngine.Events.UnityAction<T> callback)
		{
			mClient = new WWWClient(this);
			mClient.URL = url;
			mClient.Timeout = timeout;
			mClient.OnDone = (WWW www) => { callback(JsonUtility.FromJson<T>(www.text)); };
			mClient.Request();
		}
	}
}
