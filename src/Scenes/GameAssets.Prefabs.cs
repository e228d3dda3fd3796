/*
 * The prefabs of the action scene (and the dialogs the other scenes share): characters, items, map tiles, the UI canvas
 * and the dialogs, with only the parts the code finds, serializes or wires, and blank placeholder art.
 */
using System;
using System.Linq;
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Effect;
using Jalrebex.Input;
using Jalrebex.Item;
using Jalrebex.Item.Effect;
using Jalrebex.Item.effect;
using Jalrebex.UI;
using Jalrebex.UI.Action;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;
using Logger = Jalrebex.Utility.Logger;

namespace Jalrebex.Scenes
{
	public partial class GameAssets
	{
		public GameObject OkDialog;
		public GameObject YesNoDialog;
		public GameObject HowToPlayDialog;
		public GameObject UICanvas;
		public GameObject TouchCanvas;
		public GameObject Player;
		public GameObject Stairs;
		public LevelUpDialog LevelUpDialog;
		public HierarchyDialog HierarchyDialog;
		public GameObject ContinueDialog;
		public GameObject ResultWindow;
		public PrefabTemplate EnemyResources;
		public PrefabTemplate ItemResources;
		public PrefabTemplate EtcResources;
		private GameObject[] enemies;
		private EffectController itemEffect;
		private AnimationClip itemEffectClip;

		private void BuildPrefabs()
		{
			OkDialog = Layout.Prefab("OkDialog");
			OkDialog.AddComponent<OkDialog>().Set("message", Layout.Label("Message", OkDialog)).Set("okButton", Layout.Button("OkButton", OkDialog));

			YesNoDialog = Layout.Prefab("YesNoDialog");
			YesNoDialog.AddComponent<Canvas>();
			YesNoDialog.AddComponent<YesNoDialog>().Set("message", Layout.Label("Message", YesNoDialog))
				.Set("yesButton", Layout.Button("YesButton", YesNoDialog)).Set("noButton", Layout.Button("NoButton", YesNoDialog));

			HowToPlayDialog = Layout.Prefab("HowToPlayDialog");
			var snap = Layout.Child("Scroll", HowToPlayDialog).AddComponent<ScrollRectSnap>();
			HowToPlayDialog.AddComponent<HowToPlayDialog>()
				.Set("spriteList", Enumerable.Range(1, 3).Select(i => new Sprite("HowToPlay" + i)).ToList())
				.Set("content", Layout.Child("Content", snap.gameObject))
				.Set("howToPlayContentPrefab", Layout.Prefab("HowToPlayPage").AddComponent<Image>())
				.Set("scrollRectSnap", snap)
				.Set("nextButton", Layout.Button("NextButton", HowToPlayDialog, snap.Next))
				.Set("prevButton", Layout.Button("PrevButton", HowToPlayDialog, snap.Prev));
			Layout.Button<HowToPlayCloseButton>("CloseButton", HowToPlayDialog, b => b.Close).Set("root", HowToPlayDialog);

			UICanvas = Layout.Prefab("UICanvas");
			UICanvas.AddComponent<Canvas>();
			var hp = Layout.Child("HpBarBackground", Layout.Child("Header", UICanvas));
			hp.AddComponent<Hp>().Set("hpSprite", Picture("HpBar", hp)).Set("nowHp", Layout.Label("NowHp", hp)).Set("maxHp", Layout.Label("MaxHp", hp));
			var inventory = Layout.Child("Inventory", UICanvas);
			for (int i = 0; i < 4; i++)
			{
				var slot = Picture("Item", Layout.Child("ItemSlot" + i, inventory)).gameObject;
				slot.AddComponent<Button>();
				slot.AddComponent<InventoryItem>();
			}
			var description = Layout.Child("Description", UICanvas);
			description.SetActive(false);
			inventory.AddComponent<Inventory>().Set("description", description)
				.Set("nameDescriptionText", Layout.Label("Name", description)).Set("descriptionText", Layout.Label("Text", description));
			var log = Layout.Label("Log", UICanvas);
			log.gameObject.AddComponent<Logger>().Set("logText", log);
			Layout.Button<MenuController>("MenuButton", UICanvas, m => m.OpenStatus).Set("statusPrefab", StatusDialog());
			Layout.Button<GoTownButton>("GoTownButton", UICanvas, b => b.GoToTown).Set("yesNoDialog", YesNoDialog);
			Layout.Button<HowToPlayOpenButton>("HowToPlayButton", UICanvas, b => b.OpenActionScene).Set("howToPlayDialogPrefab", HowToPlayDialog);
			Layout.Button<TwitterShareButton>("ShareButton", UICanvas, b => b.ActionSceneShare);

			TouchCanvas = Layout.Prefab("TouchCanvas");
			TouchCanvas.AddComponent<Jalrebex.Input.Player>();

			Player = Character("Player", Const.PLAYER_SIZE, new Status().Set("maxHpBase", 30).Set("atkBase", 4));
			Stairs = Picture("Stairs");
			var rabbit = Character("Rabbit", Const.ENEMY_SIZE, new Status { characterName = "うさぎ" });
			enemies = new[] { Character("Slime", Const.ENEMY_SIZE, new Status { characterName = "スライム" }.Set("maxHpBase", 8)),
				Character("Skeleton", Const.ENEMY_SIZE, new Status { characterName = "スケルトン" }.Set("maxHpBase", 12).Set("atkBase", 2)) };
			enemies[0].AddComponent<StatusAilmentAttackComponent>()
				.Set("skill", new StatusAilmentAttack().Set("ailmentType", AilmentType.Poison).Set("effectSize", 1).Set("turnCount", 3));
			enemies[1].AddComponent<RaceComponent>();
			enemies[1].AddComponent<LimitedStatusEffectAttackComponent>()
				.Set("skill", new LimitedStatusEffectAttack().Set("skillName", "ステータス変化攻撃").Set("statusType", Status.StatusType.ATK).Set("effectSize", -50)
					.Set("turnCount", 2).Set("effectName", "攻撃力ダウン"));
			EnemyResources = Template(enemies.Append(rabbit).ToArray());

			itemEffect = Effect(Layout.Prefab("ItemEffect"));
			itemEffectClip = new AnimationClip("ItemEffect", 0.5f);
			ItemResources = Template(
				Item<HealItem>("薬草", ItemKind.HERB).Set("healQuantity", 20),
				Item<AttackItem>("炎の巻物", ItemKind.SCROLL).Set("damageLowerLimit", 8).Set("damageUpperLimit", 12),
				Item<BloodSuckerItem>("吸血の石", ItemKind.STONE).Set("damageLowerLimit", 5).Set("damageUpperLimit", 8).Set("effectSize", 50),
				Item<ChangeEnemyItem>("うさぎの巻物", ItemKind.SCROLL).Set("prefab", rabbit),
				Item<JumpWarpItem>("ワープの薬", ItemKind.HERB),
				Item<MultipleStatusUpItem>("力の種", ItemKind.HERB).Set("turnCount", 3).Set("statusUpList", new[] {
					new StatusUp { statusType = Status.StatusType.ATK, quantity = 50 }, new StatusUp { statusType = Status.StatusType.DEF, quantity = 50 } }.ToList()),
				Item<QuicknessItem>("速さの薬", ItemKind.HERB).Set("turnCount", 3),
				Item<SkillGetItem>("スキルの書", ItemKind.HERB).Set("rarity", SkillRarity.Normal),
				Item<StatusAilmentItem>("毒の石", ItemKind.STONE).Set("ailmentType", AilmentType.Poison).Set("effectSize", 2).Set("turnCount", 3),
				Item<StatusDownItem>("弱体の巻物", ItemKind.SCROLL).Set("statusType", Status.StatusType.ATK).Set("quantity", 50).Set("turnCount", 3),
				Item<StatusUpItem>("攻撃の薬", ItemKind.HERB).Set("statusType", Status.StatusType.ATK).Set("quantity", 50).Set("turnCount", 3));

			var exclamation = Picture("exclamation");
			exclamation.AddComponent<DiscoverMark>().Set("discoverSprite", new Sprite("discover"));
			var enemyHp = Layout.Prefab("EnemyHp");
			enemyHp.AddComponent<RectTransform>();
			enemyHp.AddComponent<Canvas>();
			enemyHp.AddComponent<HpBar>().Set("hpSprite", Picture("Hp", enemyHp));
			EtcResources = Template(exclamation, enemyHp, Layout.Prefab("boss_mark"), Layout.Prefab("EffBoss"));

			var levelUp = Layout.Prefab("LevelUpDialog");
			var group = levelUp.AddComponent<ToggleGroup>();
			LevelUpDialog = levelUp.AddComponent<LevelUpDialog>();
			var next = Layout.Button("NextFloorButton", levelUp, LevelUpDialog.GoNextFloor);
			next.interactable = false;
			LevelUpDialog.Set("nextFloorButton", next).Set("cancelButton", Layout.Button("CancelButton", levelUp, LevelUpDialog.Cancel))
				.Set("toggleGroup", group).Set("characterEffect", Spinner(levelUp));
			var skillName = Layout.Label("SkillName", levelUp);
			var skillInfo = Layout.Label("SkillInfo", levelUp);
			var rarityIcons = new[] { "N", "R", "SR", "UR" }.Select(r => new Sprite("Skill" + r)).ToArray();
			for (int i = 0; i < Const.GACHA_NUM; i++)
			{
				var box = Layout.Child("GachaBox" + i, levelUp);
				var choise = Picture("Choise", box);
				choise.enabled = false;
				var toggle = box.AddComponent<Toggle>();
				toggle.group = group;
				var gacha = box.AddComponent<GachaBox>().Set("nextFloorButton", next).Set("skillInfoText", skillInfo).Set("choiseImage", choise)
					.Set("skillIcon", Picture("Icon", box)).Set("skillName", skillName).Set("skillInfo", skillInfo)
					.Set("nIcon", rarityIcons[0]).Set("rIcon", rarityIcons[1]).Set("srIcon", rarityIcons[2]).Set("urIcon", rarityIcons[3]);
				toggle.onValueChanged.AddPersistentListener(gacha.ChangeToggle);
			}

			var hierarchy = Layout.Prefab("HierarchyDialog").AddComponent<Image>();
			hierarchy.color = Color.clear;
			var floor = Layout.Label("FloorText", hierarchy.gameObject);
			floor.color = new Color(1, 1, 1, 0);
			HierarchyDialog = hierarchy.gameObject.AddComponent<HierarchyDialog>().Set("panel", hierarchy).Set("floorText", floor);

			ContinueDialog = Layout.Prefab("ContinueDialog");
			var revival = ContinueDialog.AddComponent<ContinueDialog>().Set("characterEffect", Spinner(ContinueDialog));
			Layout.Button("RevivalButton", ContinueDialog, revival.Revival);
			Layout.Button("GiveUpButton", ContinueDialog, revival.Dead);

			ResultWindow = Layout.Prefab("ResultWindow");
			var result = ResultWindow.AddComponent<ResultWindow>();
			var window1 = Layout.Child("ResultWindow1", ResultWindow);
			var window2 = Layout.Child("ResultWindow2", ResultWindow);
			window2.SetActive(false);
			var levelupInfo = Layout.Child("TowerLevelup", window1);
			var open = Layout.Child("TowerOpen", window1);
			open.SetActive(false);
			result.Set("characterEffect", Spinner(ResultWindow)).Set("dungeonName", Layout.Label("DungeonName", window1))
				.Set("rank", Layout.Label("Rank", levelupInfo)).Set("rankUp", Layout.Label("RankUp", levelupInfo))
				.Set("towerLevelupPrefab", levelupInfo).Set("towerOpenPrefab", open)
				.Set("towerIcon", Picture("TowerIcon", open)).Set("towerName", Layout.Label("TowerName", open))
				.Set("resultWindow1", window1).Set("resultWindow2", window2);
			Layout.Button("NextButton", window1, result.ResultNext);
			Layout.Button("HomeButton", window2, result.ReturnHome);
		}

		/// <summary>
		/// ステータスダイアログ (非アクティブのまま作られ、開くと表示される)
		/// </summary>
		private static GameObject StatusDialog()
		{
			var dialog = Layout.Prefab("StatusDialog");
			dialog.SetActive(false);
			dialog.AddComponent<StatusDialog>().Set("statusText", Layout.Label("StatusText", dialog)).Set("skillText", Layout.Label("SkillText", dialog));
			Layout.Button<CloseMenuButton>("CloseButton", dialog, b => b.Disable);
			return dialog;
		}

		/// <summary>
		/// キャラクター: 見た目、アニメーター、ステータス、状態異常アイコンとステータスアップの表示
		/// </summary>
		private static GameObject Character(string name, Vector3 scale, Status status)
		{
			var character = Layout.Prefab(name);
			character.transform.localScale = scale;
			character.AddComponent<SpriteRenderer>();
			character.AddComponent<Animator>();
			character.AddComponent<CharacterComponent>().status = status;
			var icons = Layout.Child("StatusIcon", character);
			icons.AddComponent<StatusIconController>().Set("icons", Enum.GetNames(typeof(AilmentType)).Select(a => Icon(a, icons)).ToArray());
			var statusUp = Icon("StatusUp", character).gameObject;
			statusUp.AddComponent<Animator>();
			statusUp.AddComponent<StatusPresenter>();
			return character;
		}

		private static SpriteRenderer Icon(string name, GameObject parent)
		{
			var icon = Layout.Child(name, parent).AddComponent<SpriteRenderer>();
			icon.enabled = false;
			return icon;
		}

		private ItemBehaviour Item<T>(string itemName, ItemKind kind) where T : ItemBehaviour
		{
			var item = Picture(typeof(T).Name).AddComponent<T>();
			item.itemName = itemName;
			item.kind = kind;
			item.sprite = new Sprite(typeof(T).Name);
			item.effController = itemEffect;
			item.effectClip = itemEffectClip;
			return item;
		}

		/// <summary>
		/// 再生すると消えるエフェクト (clip があれば渡されたクリップの代わりにそれを再生する)
		/// </summary>
		internal static EffectController Effect(GameObject node, AnimationClip clip = null)
		{
			var effect = node.AddComponent<EffectController>();
			return effect.Set("animator", node.GetComponent<Animator>()).Set("spriteRenderer", node.AddComponent<SpriteRenderer>()).Set("forceAnimationClip", clip);
		}

		/// <summary>
		/// 絵だけのプレハブ (マップチップ、階段など)
		/// </summary>
		private static GameObject Picture(string name)
		{
			var picture = Layout.Prefab(name);
			picture.AddComponent<SpriteRenderer>();
			return picture;
		}

		private static Image Picture(string name, GameObject parent)
		{
			return Layout.Child(name, parent).AddComponent<Image>();
		}

		/// <summary>
		/// ダイアログの後ろで回るエフェクト
		/// </summary>
		private static RectTransform Spinner(GameObject dialog)
		{
			return Layout.Child("CharacterEffect", dialog).AddComponent<RectTransform>();
		}

		private static PrefabTemplate Template(params Component[] prefabs)
		{
			return Template(prefabs.Select(p => p.gameObject).ToArray());
		}

		private static PrefabTemplate Template(params GameObject[] prefabs)
		{
			return ScriptableObject.CreateInstance<PrefabTemplate>().Set("data", prefabs.ToList());
		}
	}
}
