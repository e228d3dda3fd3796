/*
 * Holds serializable generation parameters for one inclusive floor range: map size, room count and
 * size limits, enemy and item counts, and weighted lots of enemies and items. InFloorRange tests a
 * floor against that range. Each lot box call builds a new DungeonLotBox from its list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Dungeon {
  /// <summary>
  /// 指定フロア範囲のマップ生成設定
  /// </summary>
  [System.Serializable]
  public class DungeonGenerateSetting {
    [SerializeField]
    private int startFloor = 1;
    [SerializeField]
    private int endFloor = 1;
    [SerializeField]
    private bool isBossFloor;

    /// <summary>
    /// マップの広さ（マス）
    /// </summary>
    [SerializeField]
    private int mapWidth = 20;
    [SerializeField]
    private int mapHeight = 20;

    /// <summary>
    /// 部屋の数と一辺の長さ
    /// </summary>
    [SerializeField]
    private int roomCount = 4;
    [SerializeField]
    private int roomMinSize = 3;
    /// <summary>
    /// MapGenerator draws each room side between these two values inclusive, then clamps it to the
    /// map size.
    /// </summary>
    [SerializeField]
    private int roomMaxSize = 6;

    [SerializeField]
    private int enemyCount;
    [SerializeField]
    private int itemCount;

    /// <summary>
    /// 出現する敵・アイテムのプレハブと重さ
    /// </summary>
    [SerializeField]
    private List<DungeonLotItem> enemyLots = new List<DungeonLotItem>();
    [SerializeField]
    private List<DungeonLotItem> itemLots = new List<DungeonLotItem>();

    public int EndFloor => endFloor;
    public bool IsBossFloor => isBossFloor;
    public int MapWidth => mapWidth;
    public int MapHeight => mapHeight;
    public int RoomCount => roomCount;
    public int RoomMinSize => roomMinSize;
    public int RoomMaxSize => roomMaxSize;
    public int EnemyCount => enemyCount;
    public int ItemCount => itemCount;

    public bool InFloorRange(int floor) {
      // Both ends count, so with startFloor 3 and endFloor 5 the floors 3, 4 and 5 match.
      return startFloor <= floor && floor <= endFloor;
    }

    public DungeonLotBox EnemyLotBox() {
      return LotBox(enemyLots);
    }

    public DungeonLotBox ItemLotBox() {
      return LotBox(itemLots);
    }

    private DungeonLotBox LotBox(List<DungeonLotItem> lots) {
      var box = new DungeonLotBox();
      // Lots are added to the new box in list order.
      lots.ForEach(box.Add);
      return box;
    }
  }
}
