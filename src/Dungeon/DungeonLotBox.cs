/*
 * Picks one prize at random in proportion to its weight. Draw rolls an integer below the total
 * weight, then walks the items in insertion order, subtracting each weight until the roll falls
 * inside one item's share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Jalrebex.Dungeon {
  /// <summary>
  /// 抽選を行う箱
  /// </summary>
  public class DungeonLotBox {
    private List<DungeonLotItem> lotItems = new List<DungeonLotItem>();

    public DungeonLotBox() {
    }

    public void Add(DungeonLotItem lotItem) {
      this.lotItems.Add(lotItem);
    }

    public GameObject Draw() {
      //抽選での総重量を算出
      var weightSummary = this.lotItems.Select(item => item.weight).Sum();
      //抽選
      var roll = Random.Range(0, weightSummary);

      foreach(var lotItem in lotItems) {
        if(roll < lotItem.weight) {
          return lotItem.prize;
        }
        roll -= lotItem.weight;
      }

      // Reached only if the loop returns nothing. With no items, the total is 0 and Last throws
      // InvalidOperationException.
      return this.lotItems.Last().prize;
    }
  }

  /// <summary>
  /// 抽選対象を格納するコンテナ
  /// </summary>
  [System.Serializable]
  public class DungeonLotItem {
    /// <summary>
    /// 重さ
    /// </summary>
    public int weight;
    /// <summary>
    /// 当たったときに返される景品
    /// </summary>
    public GameObject prize;

    public DungeonLotItem(int weight, GameObject prize) {
      this.weight = weight;
      this.prize = prize;
    }
  }
}
