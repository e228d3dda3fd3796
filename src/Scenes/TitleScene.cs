/*
 * The Title scene: the managers that live on through every scene (on one object, which AccountManager keeps with
 * DontDestroyOnLoad, so NetworkErrorHandler lives on too), the fader, the touch-to-start image, the title controller and
 * the name entry canvas (hidden until a name is asked).
 */
using Jalrebex.HTTP;
using Jalrebex.Network;
using Jalrebex.Sound;
using Jalrebex.UI;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Scenes
{
	/// <summary>
	/// タイトルシーン
	/// </summary>
	public static class TitleScene
	{
		public static void Build(GameAssets assets)
		{
			var managers = Layout.Node("Managers");
			managers.AddComponent<AccountManager>();
			managers.AddComponent<SettingPool>().Set("settings", assets.DungeonSettings);
			managers.AddComponent<SoundManager>().Set("bgmSetting", assets.Bgm).Set("seSetting", assets.Se);
			managers.AddComponent<NetworkErrorHandler>().Set("okDialogPrefab", assets.OkDialog);
			managers.AddComponent<HHTPRequester>();

			var fader = Layout.Node("Fader");
			var panel = Layout.Child("Panel", fader).AddComponent<Image>();
			var nowLoading = Layout.Label("NowLoading", fader, "Now Loading");
			var dot = Layout.Label("Dot", fader);
			dot.gameObject.AddComponent<NowLoading>();
			panel.color = nowLoading.color = dot.color = Color.clear;
			fader.AddComponent<Fader>().Set("panel", panel).Set("nowLoading", nowLoading).Set("dot", dot);

			Layout.Node("BugsnagAgent").AddComponent<BugsnagAgent>();

			var canvas = Layout.Node("Canvas");
			canvas.AddComponent<Canvas>();
			var title = Layout.Node("Title").AddComponent<Title>();
			var touchToStart = Layout.Button("TouchToStart", canvas, title.TouchToStart);
			touchToStart.gameObject.AddComponent<TouchToStartFade>().Set("touchToStartImage", touchToStart.GetComponent<Image>());

			var userNameCanvas = Layout.Child("EnterUserName", canvas).AddComponent<Canvas>();
			var input = Layout.Child("InputField", userNameCanvas.gameObject).AddComponent<InputField>();
			var enter = Layout.Button<EnterUserNameButton>("EnterButton", userNameCanvas.gameObject, e => e.Enter)
				.Set("input", input).Set("canvas", userNameCanvas);
			userNameCanvas.gameObject.SetActive(false);
			title.Set("enterUserNameButton", enter).Set("userNameCanvas", userNameCanvas);
		}
	}
}
