using System;
using System.IO;
using System.Linq;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Play;
using Jalrebex.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Jalrebex.Tests
{
	/// <summary>
	/// Each test runs alone, in its own data folder, on a fresh engine with the game's scenes registered.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "jalrebex-test-" + Guid.NewGuid().ToString("N"));

		protected GameTest()
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
			Environment.SetEnvironmentVariable("NCMB_STORE_PATH", null);
			EngineHost.Reset();
			// The game's plain singletons (CollisionDetection, DungeonDataManager…) live for the process: start each test without them.
			foreach (var type in typeof(SimpleSingleton<>).Assembly.GetTypes().Where(t => t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(SimpleSingleton<>)))
			{
				type.BaseType.GetField("mInstance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
			}
			UnityEngine.Random.InitState(1);
			SceneLayouts.Register();
		}

		/// <summary>
		/// Loads the title as the start program does.
		/// </summary>
		protected static void Start()
		{
			SceneManager.LoadScene("Title");
			EngineHost.RunUntilIdle();
		}

		/// <summary>
		/// Start, a name, the given commands on the select screen, and the shown tower's floor 1.
		/// </summary>
		protected static CollisionDetection Floor1(params string[] onSelect)
		{
			Start();
			Do("tap TouchToStart", "type Canvas/EnterUserName/InputField Alice", "tap Canvas/EnterUserName/EnterButton");
			Do(onSelect.Append("tap PlayButton").ToArray());
			return CollisionDetection.Instance;
		}

		/// <summary>
		/// A free floor tile whose left and right neighbours are free floor too.
		/// </summary>
		protected static TileBase FreeRow(CollisionDetection cd) =>
			cd.walkableTiles.First(t => new[] { -1, 0, 1 }.All(i => cd.IsWalkable(new TileBase(t.x + i, t.y)) && !cd.IsHit(new TileBase(t.x + i, t.y))));

		/// <summary>
		/// How far a dialog's spinning effect has turned.
		/// </summary>
		protected static float Spin(string dialog) => GameObject.Find(dialog + "/CharacterEffect").transform.rotation.eulerAngles.z;

		protected static string Log() => GameObject.Find("Canvas/UICanvas(Clone)/Log").GetComponent<Text>().text;

		/// <summary>
		/// What the program prints (the player log) while the action runs.
		/// </summary>
		protected static string Printed(Action action)
		{
			var output = Console.Out;
			var printed = new StringWriter();
			Console.SetOut(printed);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(output);
			}
			return printed.ToString();
		}

		/// <summary>
		/// Typed commands of the start program.
		/// </summary>
		protected static void Do(params string[] commands)
		{
			foreach (var command in commands)
			{
				Host.Execute(command);
			}
		}

		public void Dispose()
		{
			EngineHost.Reset();
			if (Directory.Exists(DataPath))
			{
				Directory.Delete(DataPath, true);
			}
		}
	}
}
