/*
 * Stores the account id and user name in PlayerPrefs. The id is created on first read, and both
 * values are saved to disk as soon as they change.
 */
using System;
using UnityEngine;

namespace Jalrebex.Utility
{
	public class AccountManager : SingletonMonoBehaviour<AccountManager>
	{
		/// <summary>
		/// アカウントがない場合に作っているので、アカウントがないケースはない
		/// </summary>
		public string AccountId
		{
			get
			{
				var id = PlayerPrefs.GetString("AccountId", string.Empty);
				if (id == string.Empty)
				{
					// On first read a new GUID becomes the id and is saved at once, so later reads
					// return the same value.
					id = Guid.NewGuid().ToString();
					PlayerPrefs.SetString("AccountId", id);
					PlayerPrefs.Save();
				}
				return id;
			}
		}

		/// <summary>
		/// 呼ばれるたびにセーブ
		/// 取得時にセットがない場合は空文字を返す
		/// </summary>
		public string UserName
		{
			get { return PlayerPrefs.GetString("UserName", string.Empty); }
			set
			{
				PlayerPrefs.SetString("UserName", value);
				PlayerPrefs.Save();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(this);
		}
	}
}
