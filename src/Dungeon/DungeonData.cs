/*
 * Reads and writes a dungeon's round count and ranking record id in PlayerPrefs, under keys built
 * from the dungeon name and mode. Two instances with the same pair share the stored values and
 * compare equal. Nothing here calls PlayerPrefs.Save, so callers must do it.
 */
using UnityEngine;

namespace Jalrebex.Dungeon {
  /// <summary>
  /// ダンジョンとモードごとのセーブデータ（PlayerPrefs）
  /// 名前とモードが同じなら同じデータ
  /// </summary>
  public class DungeonData {
    public DungeonData(string dungeonName, DungeonMode dungeonMode) {
      DungeonName = dungeonName;
      DungeonMode = dungeonMode;
    }

    public string DungeonName { get; private set; }
    public DungeonMode DungeonMode { get; private set; }

    /// <summary>
    /// For name "Tower" and mode Normal, the key is "Tower_Normal_CurrentRound".
    /// </summary>
    public string CurrentRoundKey => DungeonName + "_" + DungeonMode + "_CurrentRound";
    private string ObjectIdKey => DungeonName + "_" + DungeonMode + "_ObjectId";

    /// <summary>
    /// 今何周目か（1周目から、クリア回数+1）
    /// </summary>
    public int CurrentRound {
      // An unset key reads as round 1.
      get { return PlayerPrefs.GetInt(CurrentRoundKey, 1); }
      set { PlayerPrefs.SetInt(CurrentRoundKey, value); }
    }

    /// <summary>
    /// True once CurrentRound has been raised above its default of 1, which UpdateClearResult does
    /// on each clear.
    /// </summary>
    public bool IsCleared => CurrentRound > 1;

    /// <summary>
    /// ランキングに送ったレコードのID（なければ空文字）
    /// </summary>
    public string ObjectId {
      get { return PlayerPrefs.GetString(ObjectIdKey, string.Empty); }
      set { PlayerPrefs.SetString(ObjectIdKey, value); }
    }

    public override bool Equals(object obj) {
      var data = obj as DungeonData;
      return data != null && data.DungeonName == DungeonName && data.DungeonMode == DungeonMode;
    }

    public override int GetHashCode() {
      // The hash uses the same name and mode as Equals, so equal instances hash alike.
      return (DungeonName + DungeonMode).GetHashCode();
    }
  }
}
