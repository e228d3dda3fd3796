/*
 * The SelectDungeon scene: the tower pages with next/prev/play, the mode change, today's ranking rows, the buttons that open
 * the how-to-play/credit/help/Twitter windows and share, and the debug window (hidden until its button is pressed).
 */
using System.Collections.Generic;
using Jalrebex.DebugMode;
using Jalrebex.Effect;
using Jalrebex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Scenes
{
	/// <summary>
	/// ダンジョン選択シーン
	/// </summary>
	public static class SelectDungeonScene
	{
		public static void Build(GameAssets assets)
		{
			// The tap effect sits on its own node, outside the Canvas.
			Layout.Node("CreateTapEffect").AddComponent<CreateTapEffect>().Set("tapEffect", assets.TapEffect);
			var canvas = Layout.Node("Canvas");
			var root = canvas.AddComponent<Canvas>();

			// The view, its ScrollRect and the snap share one object; the snap is also handed to
			// the ranking content further down.
			var viewObject = Layout.Child("DungeonView", canvas);
			viewObject.AddComponent<ScrollRect>();
			var snap = viewObject.AddComponent<ScrollRectSnap>();
			// DungeonView gets the content prefab and a Content child to hold the pages.
			var view = viewObject.AddComponent<DungeonView>()
				.Set("DungeonContentPrefab", assets.DungeonContent).Set("content", Layout.Child("Content", viewObject));
			// The page buttons sit on the canvas, not inside the scroll view, and are also stored
			// on the view.
			view.nextButton = Layout.Button("NextButton", canvas, view.Next);
			view.prevButton = Layout.Button("PrevButton", canvas, view.Prev);
			Layout.Button("PlayButton", canvas, view.Play);
			// Only the mode button's Button is kept, so the ranking can add its own click listener
			// to it below.
			var modeChange = Layout.Button<ModeChangeButton>("ModeChangeButton", canvas, b => b.ChangeMode).GetComponent<Button>();

			// 今日のランキング (Ranking の Start で読み込むので、リスナーを加える TitleRankingContent を先に)。モードを変えても表示し直す
			var ranking = Layout.Child("TitleRankingContent", canvas).AddComponent<TitleRankingContent>();
			// Three rows, Row1 to Row3, each with user name, lap and update time labels; they
			// start inactive and go to the ranking as one list.
			var rows = new List<GameObject>();
			for (var i = 1; i <= 3; i++)
			{
				var row = Layout.Child("Row" + i, ranking.gameObject);
				Layout.Label("UserName", row);
				Layout.Label("Lap", row);
				Layout.Label("UpdateTime", row);
				row.SetActive(false);
				rows.Add(row);
			}
			ranking.Set("content", rows).Set("scrollRectSnap", snap);
			modeChange.onClick.AddPersistentListener(ranking.SetInformation);
			Layout.Node("Ranking").AddComponent<DebugMode.Ranking>().Set("content", ranking);

			Layout.Button<HowToPlayOpenButton>("HowToPlayButton", canvas, b => b.Open).Set("howToPlayDialogPrefab", assets.HowToPlayDialog);
			Layout.Button<CreditWindowButton>("CreditButton", canvas, b => b.Open).Set("creditWindow", assets.CreditWindow);
			// The help button alone is also given the scene's root Canvas.
			Layout.Button<HelpButton>("HelpButton", canvas, b => b.Open).Set("helpPrefab", assets.HelpWindow).Set("root", root);
			Layout.Button<TwitterButton>("TwitterButton", canvas, b => b.Open).Set("twitterWindow", assets.TwitterWindow);
			Layout.Button<TwitterShareButton>("ShareButton", canvas, b => b.Share);

			// The debug controls are made as children of this canvas while it is still active, and
			// it is switched off only at the end of Build; DebugButton sits outside it on the main
			// canvas so it can toggle it.
			var debugCanvas = Layout.Child("DebugCanvas", canvas);
			Layout.Button<DebugCommand>("DebugButton", canvas, b => b.ToggleDebugWindow).Set("debugCanvas", debugCanvas);
			var level = Layout.Label("PlayerLevelText", debugCanvas);
			// The level component is kept because ChangeRoundCount is given it too.
			var levelText = level.gameObject.AddComponent<PlayerLevelText>().Set("playerLevelText", level);
			var userName = Layout.Label("PlayerNameText", debugCanvas);
			userName.gameObject.AddComponent<PlayerNameText>().Set("playerNameText", userName);
			var status = Layout.Label("PlayerStatusText", debugCanvas);
			status.gameObject.AddComponent<PlayerStatusText>().Set("playerStatusText", status);
			var dropdown = Layout.Child("Dungeon", debugCanvas).AddComponent<Dropdown>();
			// Two option names; ChangeRoundCount reads this dropdown together with the RoundCount
			// input.
			dropdown.AddOptions(new List<string> { "FirstDungeon", "LastDungeon" });
			var input = Layout.Child("RoundCount", debugCanvas).AddComponent<InputField>();
			Layout.Button<ChangeRoundCount>("ChangeRoundCount", debugCanvas, b => b.Change)
				.Set("dropdown", dropdown).Set("input", input).Set("playerLevelText", levelText);
			Layout.Button<DeleteData>("DeleteData", debugCanvas, b => b.Execute);
			var rankingWindow = Layout.Child("RankingWindow", debugCanvas);
			var views = Layout.Child("Views", rankingWindow);
			// The ranking window starts hidden inside the debug canvas; RankingButton toggles it
			// and is given Views and the RankingView prefab.
			rankingWindow.SetActive(false);
			Layout.Button<RankingButton>("RankingButton", debugCanvas, b => b.ToggleRankingWindow)
				.Set("ranking", rankingWindow).Set("viewRoot", views.transform).Set("viewPrefab", assets.RankingView);
			debugCanvas.SetActive(false);
		}
	}
}
