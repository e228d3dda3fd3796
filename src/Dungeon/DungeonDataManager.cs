/*
 * Records a clear by raising the round count and saving, then sends the record to the ranking and
 * saves the returned id when the send's callback runs. The round is saved before sending, so it
 * persists even if no callback arrives.
 */
using Jalrebex.Network;
using UnityEngine;

namespace Jalrebex.Dungeon {
  /// <summary>
  /// クリア結果を記録してランキングに送るクラス
  /// </summary>
  public class DungeonDataManager : SimpleSingleton<DungeonDataManager> {
    /// <summary>
    /// 周回数を1つ進めて送信し、送信したレコードのIDを覚えておく
    /// </summary>
    public void UpdateClearResult(string fileName, DungeonMode mode) {
      var data = new DungeonData(fileName, mode);
      data.CurrentRound++;
      PlayerPrefs.Save();

      new RankingDataSender(data).Send(result => {
        data.ObjectId = result.ObjectId;
        PlayerPrefs.Save();
      });
    }
  }
}
