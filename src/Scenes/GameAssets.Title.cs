/*
 * The assets only the Title and SelectDungeon scenes use: the BGM/SE settings with blank clips, the select screen's tower
 * page, the debug ranking view, the credit/help/Twitter windows and the tap effect.
 */
using System.Reflection;
using Jalrebex.DebugMode;
using Jalrebex.Effect;
using Jalrebex.Sound;
using Jalrebex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Scenes
{
	public partial class GameAssets
	{
		public BgmSetting Bgm;
		public SeSetting Se;
		public GameObject DungeonContent;
		public GameObject RankingView;
		public GameObject CreditWindow;
		public GameObject HelpWindow;
		public GameObject TwitterWindow;
		public GameObject TapEffect;

		partial void OnCreated()
		{
			Bgm = WithClips(ScriptableObject.CreateInstance<BgmSetting>());
			Se = WithClips(ScriptableObject.CreateInstance<SeSetting>());

			DungeonContent = Layout.Prefab("DungeonContent");
			DungeonContent.AddComponent<DungeonContent>()
				.Set("playerName", Layout.Label("PlayerName", DungeonContent))
				.Set("titleText", Layout.Label("TitleText", DungeonContent))
				.Set("titleImage", Layout.Child("TitleImage", DungeonContent).AddComponent<Image>())
				.Set("towerImage", Layout.Child("TowerImage", DungeonContent).AddComponent<Image>())
				.Set("laps", Layout.Label("Laps", DungeonContent));

			var node = Layout.Prefab("RankingNode");
			var rect = node.AddComponent<RectTransform>();
			node.AddComponent<Image>();
			node.AddComponent<RankingNode>()
				.Set("ranking", Layout.Label("Rank", node))
				.Set("updateTime", Layout.Label("UpdateTime", node))
				.Set("userName", Layout.Label("UserName", node))
				.Set("roundCount", Layout.Label("RoundCount", node));
			RankingView = Layout.Prefab("RankingView");
			RankingView.AddComponent<RankingView>().Set("node", rect);

			CreditWindow = Window("CreditWindow");
			HelpWindow = Window("HelpWindow");
			TwitterWindow = Window("TwitterWindow");
			Layout.Button("LinkButton", TwitterWindow, TwitterWindow.AddComponent<TwitterWindow>().OpenTwitter);

			TapEffect = Layout.Prefab("TapEffect");
			TapEffect.AddComponent<TapEffect>()
				.Set("tapEffect", Layout.Child("Particle", TapEffect).AddComponent<ParticleSystem>())
				.Set("cam", Layout.Child("Camera", TapEffect).AddComponent<Camera>());
		}

		/// <summary>
		/// 音の設定のクリップ欄それぞれに、欄の名前の空のクリップを入れる
		/// </summary>
		private static T WithClips<T>(T setting) where T : ScriptableObject
		{
			foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				field.SetValue(setting, new AudioClip(field.Name, 1f));
			}
			return setting;
		}

		/// <summary>
		/// 閉じるボタンだけを持つウィンドウ
		/// </summary>
		private static GameObject Window(string name)
		{
			var window = Layout.Prefab(name);
			Layout.Button("CloseButton", window).onClick.AddPersistentListener<GameObject>(window.AddComponent<DestoryPrefab>().DestroyObject, window);
			return window;
		}
	}
}
