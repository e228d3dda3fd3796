/*
 * Lowers Bugsnag's report threshold to warnings when the object starts.
 */
using UnityEngine;

namespace Jalrebex.Utility
{
	public class BugsnagAgent : MonoBehaviour
	{
		private void Start()
		{
			Bugsnag.NotifyLevel = Bugsnag.LogSeverity.Warning;
		}

		/// <summary>
		/// Would tag reports with the stored account id and user name, with an empty third field.
		/// </summary>
		private void SetUser()
		{
			var accountId = SingletonMonoBehaviour<AccountManager>.Instance.AccountId;
			var userName = SingletonMonoBehaviour<AccountManager>.Instance.UserName;
			Bugsnag.SetUser(accountId, userName, string.Empty);
		}
	}
}
