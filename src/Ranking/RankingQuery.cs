/*
 * Fetches the ranking records for one day from NCMB and groups them by mode and dungeon. The date
 * is fixed when the query object is built; the server query filters on it and orders by Order. The
 * callback converts each record to a RankingNode and then builds one RankingContent for every pair
 * of DungeonMode and enabled dungeon. Errors go to the error handler, and success passes the list
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.Events;
using Jalrebex.Dungeon;
using Jalrebex.Character;
using Jalrebex.Utility;

namespace Jalrebex.Ranking {
    public class RankingQuery
    {
        private string date;
        private readonly string DATE_FORMAT = "yyyy-MM-dd";

        public RankingQuery()
        {
            // Captured once, so a query that runs past local midnight still asks for the day it
            // was created.
            this.date = DateTime.Now.ToString(DATE_FORMAT);
        }

        public void FetchAll(UnityAction<List<RankingContent>> successHandler, UnityAction errorHandler)
        {
            NCMBQuery<NCMBObject> rankingQuery = NCMBFactory.BuildRankingQuery();
            rankingQuery.WhereEqualTo("Date", this.date);
            rankingQuery.OrderByAscending("Order");
            rankingQuery.FindAsync((objList, e) => 
            {
                if (e != null)
                {
                    Debug.LogWarning(e.Message); 
                    errorHandler.Invoke();
                    return;
                }
                // With no records the result is an empty list, not one empty entry per dungeon and
                // mode.
                if (objList.Count == 0) 
                {
                    successHandler.Invoke(new List<RankingContent>());
                    return;
                }

                // クエリのデータを RankingNode クラスに変換する
                var nodes = objList.Select(o => new RankingNode 
                { 
                    userName = (string)o["UserName"],
                    dungeonName = (string)o["DungeonName"],
                    dungeonMode = (DungeonMode)Enum.Parse(typeof(DungeonMode), (string)o["DungeonMode"]),
                    clearedRound = (long)o["ClearedRound"],  
                    clearedDate = DateTime.Parse((string)o["ClearedDate"]),
                    order = (long)o["Order"],
                });

                // ダンジョン一つ / モード一種だけを抽出する
                var contents = new List<RankingContent>();
                // Every mode and enabled dungeon pair gets an entry even when it has no nodes; for
                // example, 2 modes and 3 dungeons give 6 entries.
                foreach (DungeonMode mode in Enum.GetValues(typeof(DungeonMode)).Cast<DungeonMode>())
                {
                    // nodes is a deferred Select, so the record conversion runs again inside each
                    // entry's Where.
                    foreach (DungeonSetting dungeon in SettingPool.Instance.EnableDungeons)
                    {
                        contents.Add(new RankingContent
                        {
                            // ダンジョン名.FileName と JSON に保存された dungeonName の比較なので 
                            // ランキングデータが表示できなくなった際はモードではなくダンジョン名の原因を疑ってみるといいかも
                            dungeonName = dungeon.DungeonName.FileName,
                            dungeonMode = mode,
                            date = this.date,
                            nodes = nodes.Where(
                                (n) => n.dungeonMode == mode && n.dungeonName == dungeon.DungeonName.FileName
                            ).OrderBy(n => n.order).ToArray()
                        });
                    }
                }

                successHandler.Invoke(contents);
            });
        }
    }
}
