/*
 * Keeps the last maxLine messages and shows them joined by newlines. With maxLine 4, a fifth Info
 * drops the first message, so messages 2 to 5 show. Clear empties both the list and the text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Utility
{
	/// <summary>
	/// メッセージログに1行ずつ表示するクラス
	/// </summary>
	public class Logger : SingletonMonoBehaviour<Logger>
	{
		[SerializeField] private Text logText;

		/// <summary>
		/// 表示する最大行数 (古い行から消える)
		/// </summary>
		[SerializeField] private int maxLine = 4;

		private readonly List<string> lines = new List<string>();

		public void Info(string message)
		{
			lines.Add(message);
			if (lines.Count > maxLine)
			{
				lines.RemoveAt(0);
			}
			logText.text = string.Join("\n", lines);
		}

		public void Clear()
		{
			lines.Clear();
			logText.text = string.Empty;
		}
	}
}
