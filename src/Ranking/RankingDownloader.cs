/*
 * Supplies ranking data from the server or from a local JSON file, keyed on the day. Get compares
 * the date stored in PlayerPrefs with today's local date. On a match, or when the fetch fails, it
 * reads the file; after a successful fetch it overwrites the file and records today's date. Every
 * path passes the data to OnComplete.
 */
using System;
using System.Linq;
using System.IO;
using NCMB;
using UnityEngine;
using UnityEngine.Events;
using Jalrebex.Dungeon;
using Jalrebex.Character;
using Jalrebex.Utility;

namespace Jalrebex.Ranking {
    public class RankingDownloader
    {
        private static readonly string FILE_PATH = Application.persistentDataPath + "/RankingData.json";
        private static readonly string DATE_FORMAT = "yyyy-MM-dd";
        private static readonly string PLAYER_PREFS_KEY = "RankingDate";
        // ランキングの取得完了時のイベント
        // 他クラスから利用などしたら書き換えずに +=メソッド で処理を追加してください
        public static UnityAction<RankingData> OnComplete = new UnityAction<RankingData>((data) => {});

        public static void Get()
        {
            string cached = PlayerPrefs.GetString(PLAYER_PREFS_KEY, string.Empty);
            if (cached == DateTime.Now.ToString(DATE_FORMAT))
            { // 日付が同じならローカルファイルからとってくる
                OnComplete.Invoke(GetFromFile());
                return;
            }

            new RankingQuery().FetchAll((contents) =>
            {
                RankingData data = new RankingData();
                data.contents = contents.ToArray();
                string rankingJson = JsonUtility.ToJson(data);
                var stream = new StreamWriter(FILE_PATH, false);
                stream.WriteLine(rankingJson);
                stream.Flush();
                stream.Close();
                // The date is stored only after the file is written, so a failed fetch keeps the
                // old date and the next Get tries the server again.
                PlayerPrefs.SetString(PLAYER_PREFS_KEY, DateTime.Now.ToString(DATE_FORMAT));

                OnComplete.Invoke(data);
            }, () =>
            {
                OnComplete.Invoke(GetFromFile());
            });
        }

        private static RankingData GetFromFile()
        {
            try
            {
                string text = File.ReadAllText(FILE_PATH);
                // An empty file returns default(RankingData) without parsing.
                if (text == string.Empty) return default(RankingData); // ファイルの読み込みを開始しただけで、中身はまだ取得できてない状態なので
                return JsonUtility.FromJson<RankingData>(text);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return new RankingData
                {
                    contents = new RankingContent[0]
                };
            }
        }
    }
}
