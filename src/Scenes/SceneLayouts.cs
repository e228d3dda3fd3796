/*
 * Registers the three scenes with the engine stand-in. The prefabs and settings are made once a registration and
 * shared by the scenes, as Unity's assets are.
 */
using UnityEngine;

namespace Jalrebex.Scenes
{
	/// <summary>
	/// シーンの登録
	/// </summary>
	public static class SceneLayouts
	{
		public static void Register()
		{
			var assets = new GameAssets();
			EngineHost.RegisterScene("Title", () => TitleScene.Build(assets));
			EngineHost.RegisterScene("SelectDungeon", () => SelectDungeonScene.Build(assets));
			EngineHost.RegisterScene("Dungeon", () => DungeonScene.Build(assets));
		}
	}
}
