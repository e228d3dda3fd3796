/*
 * Sets the persistent data folder from the first argument, or "play-data" when there is none,
 * unless the environment already names one. It then loads the Title scene and feeds each console
 * line to Host.Execute until end of input or "quit". Input errors are printed after a "?" and the
 * loop continues, and PlayerPrefs are saved on exit.
 */
using System;
using System.IO;
using Jalrebex.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Jalrebex.Play
{
	/// <summary>
	/// ホストの役: データフォルダを決め、シーンを登録して Title を読み込み、コマンドを一行ずつ実行する
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") == null)
			{
				Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.GetFullPath(args.Length > 0 ? args[0] : "play-data"));
			}
			SceneLayouts.Register();
			SceneManager.LoadScene("Title");
			EngineHost.RunUntilIdle();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") { break; }
				try
				{
					Host.Execute(line);
				}
				catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
				{
					Console.WriteLine("? " + e.Message);
				}
			}
			// Unity は終了時に PlayerPrefs を書き出す
			PlayerPrefs.Save();
		}
	}
}
