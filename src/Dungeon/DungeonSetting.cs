/*
 * A ScriptableObject describing one dungeon: its name, whether it is published and which dungeon
 * must be cleared first. It also holds per-mode pairs of level bonus, icon, title sprite and map
 * tip setting, selected by DungeonMode, plus generation settings per floor range. IsOpened reads
 * the prerequisite's clear state from PlayerPrefs through DungeonData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Dungeon {
  /// <summary>
  /// ダンジョン（塔）1つの設定
  /// モードごとの値は通常・挑戦の2つを持つ
  /// </summary>
  public class DungeonSetting : ScriptableObject {
    [SerializeField]
    private DungeonName dungeonName;

    /// <summary>
    /// 公開するか
    /// </summary>
    [SerializeField]
    private bool isPublish = true;

    /// <summary>
    /// このダンジョンをクリアすると開放される（nullなら最初から開放）
    /// </summary>
    [SerializeField]
    private DungeonSetting openCondition;

    /// <summary>
    /// 1周クリアごとのランク上昇
    /// </summary>
    [SerializeField]
    private int normalLevelUpBonusPercent;
    [SerializeField]
    private int challengeLevelUpBonusPercent;

    [SerializeField]
    private Sprite normalDungeonIcon;
    [SerializeField]
    private Sprite challengeDungeonIcon;
    [SerializeField]
    private Sprite normalTitleSprite;
    [SerializeField]
    private Sprite challengeTitleSprite;
    [SerializeField]
    private DungeonMapTipSetting normalMapTipSetting;
    [SerializeField]
    private DungeonMapTipSetting challengeMapTipSetting;

    /// <summary>
    /// フロア範囲ごとの生成設定
    /// </summary>
    [SerializeField]
    private List<DungeonGenerateSetting> generateSettings = new List<DungeonGenerateSetting>();

    public DungeonName DungeonName => dungeonName;
    public string DisplayName => dungeonName.DisplayName;
    public string FileName => dungeonName.FileName;
    public bool IsPublish => isPublish;
    /// <summary>
    /// Returns the list itself rather than a copy, so changes made through it alter this asset's
    /// settings.
    /// </summary>
    public List<DungeonGenerateSetting> GenerateSettings => generateSettings;

    /// <summary>
    /// Clearing the prerequisite in either mode opens this dungeon. The check reads PlayerPrefs on
    /// every access, so it reflects clears saved since the last call.
    /// </summary>
    public bool IsOpened => openCondition == null
      || new DungeonData(openCondition.FileName, DungeonMode.Normal).IsCleared
      || new DungeonData(openCondition.FileName, DungeonMode.Challenge).IsCleared;

    public int LevelUpBonusPercent(DungeonMode mode) {
      // This selector and those below pick the challenge field only for Challenge, and any other
      // mode gets the normal field.
      return mode == DungeonMode.Challenge ? challengeLevelUpBonusPercent : normalLevelUpBonusPercent;
    }

    public Sprite DungeonIcon(DungeonMode mode) {
      return mode == DungeonMode.Challenge ? challengeDungeonIcon : normalDungeonIcon;
    }

    public Sprite TitleSprite(DungeonMode mode) {
      return mode == DungeonMode.Challenge ? challengeTitleSprite : normalTitleSprite;
    }

    public DungeonMapTipSetting GetMapTipSetting(DungeonMode mode) {
      return mode == DungeonMode.Challenge ? challengeMapTipSetting : normalMapTipSetting;
    }
  }
}
