/*
 * Holds every dungeon setting, along with the player level and enemy round bonus percentages. It
 * is enumerable, so callers can loop over or query the dungeons directly, and enumeration follows
 * the serialized list order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Dungeon {
  /// <summary>
  /// 全ダンジョンの設定とステータス補正
  /// </summary>
  public class DungeonSettingList : ScriptableObject, IEnumerable<DungeonSetting> {
    [SerializeField]
    private List<DungeonSetting> settings = new List<DungeonSetting>();

    /// <summary>
    /// プレイヤーレベル1ごとのステータス上昇割合
    /// </summary>
    [SerializeField]
    private int playerLevelBonusPercent;

    /// <summary>
    /// 1周ごとの敵のステータス上昇割合
    /// </summary>
    [SerializeField]
    private int enemyStatusBonusPercent;

    public int PlayerLevelBonusPercent => playerLevelBonusPercent;
    public int EnemyStatusBonusPercent => enemyStatusBonusPercent;

    public IEnumerator<DungeonSetting> GetEnumerator() {
      return settings.GetEnumerator();
    }

    /// <summary>
    /// The non-generic enumerator forwards to the generic one.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }
  }
}
