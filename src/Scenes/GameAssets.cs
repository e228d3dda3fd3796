/*
 * The game's assets, made once a registration as Unity loads them once: the settings data (the towers, the skill lots,
 * the level-up table) here, the prefabs in GameAssets.Prefabs.cs, and the Title/Select ones in GameAssets.Title.cs.
 */
using System.IO;
using System.Linq;
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Dungeon;
using Jalrebex.Item;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Scenes
{
	/// <summary>
	/// プレハブと設定データ
	/// </summary>
	public partial class GameAssets
	{
		public DungeonSettingList DungeonSettings;
		public SkillLotList SkillLots;
		public TextAssetTemplate TextAssets = ScriptableObject.CreateInstance<TextAssetTemplate>();

		public GameAssets()
		{
			BuildPrefabs();
			var tips = new DungeonMapTipSetting().Set("mapTile", Picture("MapTile")).Set("pathTile", Picture("PathTile"))
				.Set("mapWallTile", Picture("MapWallTile")).Set("mapNearAroundWallTile", Picture("MapNearAroundWallTile"))
				.Set("mapAroundWallTile", Picture("MapAroundWallTile")).Set("groundColor", Color.white).Set("wallColor", Color.gray);
			var first = Tower("始まりの塔", "FirstDungeon", null, 1, tips, 3);
			DungeonSettings = ScriptableObject.CreateInstance<DungeonSettingList>()
				.Set("settings", new[] { first, Tower("終わりの塔", "LastDungeon", first, 2, tips, 4) }.ToList())
				.Set("playerLevelBonusPercent", 5).Set("enemyStatusBonusPercent", 10);

			SkillLots = ScriptableObject.CreateInstance<SkillLotList>().Set("skillLotSettings", new[] {
				Lot(SkillRarity.Normal, 50, false,
					Skill<HawkEyeSetting>(new HawkEye()),
					Skill<StatusBonusSetting>(new StatusBonus().Set("statusType", Status.StatusType.MAX_HP).Set("changeType", Status.ChangeType.PERCENT).Set("value", 20)),
					Skill<AdvancedItemSetting>(new AdvancedItem().Set("kind", ItemKind.HERB)),
					Skill<RecycleSetting>(new Recycle().Set("kind", ItemKind.HERB).Set("probability", 50)),
					Skill<RaceSetting>(new Race())),
				Lot(SkillRarity.Rare, 30, true,
					Skill<BloodSuckerSetting>(new BloodSucker()),
					Skill<CounterAttackSetting>(new CounterAttack()),
					Skill<LimitedStatusEffectAttackSetting>(new LimitedStatusEffectAttack().Set("statusType", Status.StatusType.ATK).Set("effectSize", -20).Set("effectName", "攻撃力ダウン")),
					Skill<LimitedStatusEffectResistanceSetting>(new LimitedStatusEffectResistance().Set("statusType", Status.StatusType.ATK)),
					Skill<StatusAilmentResistanceSetting>(new StatusAilmentResistance().Set("ailmentType", AilmentType.Poison))),
				Lot(SkillRarity.SuperRare, 15, true,
					Skill<StatusAilmentAttackSetting>(new StatusAilmentAttack().Set("ailmentType", AilmentType.Paralysis).Set("turnCount", 2)),
					Skill<StatusAilmentAttackSetting>(new StatusAilmentAttack().Set("ailmentType", AilmentType.MissSwing).Set("turnCount", 2)),
					Skill<StatusAilmentAttackSetting>(new StatusAilmentAttack().Set("ailmentType", AilmentType.Blind).Set("turnCount", 2)),
					Skill<CounterAilmentAttackSetting>(new CounterAilmentAttack().Set("ailmentType", AilmentType.Bind).Set("turnCount", 2)),
					Skill<StatusAilmentKillerSetting>(new StatusAilmentKiller().Set("ailmentType", AilmentType.Paralysis)),
					Skill<SelfLimitedStatusEffectAttackSetting>(new SelfLimitedStatusEffectAttack().Set("statusType", Status.StatusType.ATK).Set("turnCount", 2).Set("effectName", "闘志"), "闘志"),
					Skill<RaceKillerSetting>(new RaceKiller())),
				Lot(SkillRarity.UltraRare, 5, true,
					Skill<GhostFormSetting>(new GhostForm()),
					Skill<BossKillerSetting>(new BossKiller()),
					Skill<TimeLeapSetting>(new TimeLeap())),
			}.ToList());

			using (var csv = new StreamReader(typeof(GameAssets).Assembly.GetManifestResourceStream("Jalrebex.Resources.LevelupStatus.csv")))
			{
				TextAssets.data.Add(new TextAsset(csv.ReadToEnd()) { name = LevelupStatusSettingLoader.fileName });
			}
			OnCreated();
		}

		partial void OnCreated();

		/// <summary>
		/// 塔: 最後の階がボス階
		/// </summary>
		private DungeonSetting Tower(string displayName, string fileName, DungeonSetting openCondition, int bonus, DungeonMapTipSetting tips, int floors)
		{
			var icon = new Sprite(fileName + "Icon");
			var title = new Sprite(fileName + "Title");
			return ScriptableObject.CreateInstance<DungeonSetting>().Set("dungeonName", new DungeonName(displayName, fileName))
				.Set("openCondition", openCondition).Set("normalLevelUpBonusPercent", bonus).Set("challengeLevelUpBonusPercent", bonus * 2)
				.Set("normalDungeonIcon", icon).Set("challengeDungeonIcon", icon).Set("normalTitleSprite", title).Set("challengeTitleSprite", title)
				.Set("normalMapTipSetting", tips).Set("challengeMapTipSetting", tips)
				.Set("generateSettings", new[] { Floors(1, floors - 1, false), Floors(floors, floors, true) }.ToList());
		}

		private DungeonGenerateSetting Floors(int start, int end, bool isBossFloor)
		{
			return new DungeonGenerateSetting().Set("startFloor", start).Set("endFloor", end).Set("isBossFloor", isBossFloor)
				.Set("mapWidth", 12).Set("mapHeight", 12).Set("roomCount", 3).Set("roomMaxSize", 5).Set("enemyCount", 3).Set("itemCount", 3)
				.Set("enemyLots", enemies.Select(e => new DungeonLotItem(1, e)).ToList())
				.Set("itemLots", ItemResources.data.Select(i => new DungeonLotItem(1, i)).ToList());
		}

		private static SkillLotSetting Lot(SkillRarity rarity, int weight, bool isBossLot, params SkillSettingBase[] skills)
		{
			return ScriptableObject.CreateInstance<SkillLotSetting>().Set("rarity", rarity).Set("weight", weight)
				.Set("isBossLot", isBossLot).Set("skillList", skills.ToList());
		}

		/// <summary>
		/// スキル設定のアセット (名前はアセットに書いてあるもの: なければスキルの属性の名前)
		/// </summary>
		private static SkillSettingBase Skill<T>(SkillBase skill, string name = null) where T : SkillSettingBase
		{
			skill.SkillName = name != null ? name : skill.SkillName;
			return ScriptableObject.CreateInstance<T>().Set("skill", skill);
		}
	}
}
