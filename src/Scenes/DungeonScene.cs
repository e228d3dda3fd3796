/*
 * The Dungeon (action) scene. Objects are made in the order their Awakes need: the Canvas, whose DungeonUIController
 * makes the UI canvas that the Player looks up, comes first and DungeonManager, which builds floor 1, comes last.
 */
using Jalrebex.Character.Skill;
using Jalrebex.Dungeon;
using Jalrebex.Turn;
using Jalrebex.UI.Action;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Scenes
{
	/// <summary>
	/// ダンジョン (アクション) シーン
	/// </summary>
	public static class DungeonScene
	{
		public static void Build(GameAssets assets)
		{
			var canvas = Layout.Node("Canvas");
			canvas.AddComponent<DungeonUIController>().Set("uiCanvas", assets.UICanvas).Set("howToPlayDialogPrefab", assets.HowToPlayDialog);
			Layout.Label("FloorCountText", canvas, "1F");
			Layout.Label("RoundCountText", canvas);
			var bossFloorText = Layout.Child("BossFloorText", canvas);
			bossFloorText.AddComponent<Image>().enabled = false;
			bossFloorText.transform.localPosition = new Vector3(-600, 0);

			var effectPool = Layout.Node("EffectPool");
			GameAssets.Effect(Layout.Child("DamageEffectNormal", effectPool), new AnimationClip("DamageEffectNormal", 0.3f));
			GameAssets.Effect(Layout.Child("DamageEffectCritical", effectPool), new AnimationClip("DamageEffectCritical", 0.3f));
			Layout.Node("MapRoot");

			Layout.Node("TouchController").AddComponent<TouchController>().Set("touchCanvas", assets.TouchCanvas);
			Layout.Node("PlayerTurn").AddComponent<PlayerTurn>();
			Layout.Node("EnemyTurnSequencer").AddComponent<EnemyTurnSequencer>();
			Layout.Node("ResourceManager").AddComponent<ResourceManager>().Set("enemyResources", assets.EnemyResources)
				.Set("itemResources", assets.ItemResources).Set("etcResources", assets.EtcResources).Set("textAsset", assets.TextAssets);
			Layout.Node("SkillLotLoader").AddComponent<SkillLotLoader>().Set("skillLotList", assets.SkillLots);

			// マップ (12x12 マス) 全体が映るカメラ
			var camera = Layout.Node("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(1152, 1152, -10);
			camera.AddComponent<Camera>().orthographicSize = 2048;

			Layout.Node("DungeonManager").AddComponent<DungeonManager>().Set("levelUpDialogPrefab", assets.LevelUpDialog)
				.Set("yesNoDialogPrefab", assets.YesNoDialog.GetComponent<UI.YesNoDialog>()).Set("hierarchyDialog", assets.HierarchyDialog)
				.Set("stairsPrefab", assets.Stairs).Set("playerPrefab", assets.Player)
				.Set("continuePrefab", assets.ContinueDialog).Set("resultPrefab", assets.ResultWindow);
		}
	}
}
