/*
 * Loads level-up stat rows from a comma-separated text asset whose first line holds the column
 * names. LoadAll splits the text into lines and ParseLine maps each value to its header. The
 * LevelupStatusSetting constructor then assigns each entry to the same-named property by
 * reflection, parsing according to the property's type. Blank lines and rows whose field count
 * differs from the header are dropped. Settings loads the file once and caches the list in a
 * static field.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using Jalrebex.Utility;
using System.Linq;
using UnityEngine;

namespace Jalrebex.Character
{
    public class LevelupStatusSetting
    {
        // コンストラクタ
        public LevelupStatusSetting(Dictionary<string, string> param)
        {
            // Each key must match a property name of this class exactly, including case.
            foreach (string key in param.Keys)
            {
                SetField(key, param[key]);
            }
        }

        public int Level { get; set; }
        public int MaxHp { get; set; }
        public int Atk { get; set; }
        public int Def { get; set; }
        public int Cri { get; set; }
        public int Hit { get; set; }
        public int Avo { get; set; }

        private void SetField(string key, string value)
        {
            // プロパティ情報を取得
            var prop = GetType().GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // Only int, string, double and bool properties are filled. Int32.Parse throws
            // FormatException on a blank or non-numeric cell, which aborts the whole load.
            if (prop.PropertyType == typeof(int))
            {
                // intならパース
                prop.SetValue(this, Int32.Parse(value), null);
            }
            else if (prop.PropertyType == typeof(string))
            {
                // stringならそのまま入れる
                prop.SetValue(this, value, null);
            }
            else if (prop.PropertyType == typeof(double))
            {
                // doubleならパース
                prop.SetValue(this, Double.Parse(value), null);
            }
            else if (prop.PropertyType == typeof(bool))
            {
                // boolならパース
                prop.SetValue(this, Convert.ToBoolean(value), null);
            }
        }
    }

    public class LevelupStatusSettingLoader
    {
        /// <summary>
        /// Name passed to ResourceManager to fetch the text asset.
        /// </summary>
        public static readonly string fileName = "LevelupStatus";

        public LevelupStatusSettingLoader()
        {
        }
        /// <summary>
        /// Loads on first access and returns the same list afterwards. A reload needs a direct
        /// LoadAll call.
        /// </summary>
        public static List<LevelupStatusSetting> Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = LoadAll();
                }
                return settings;
            }
        }
        static List<LevelupStatusSetting> settings;
        public static List<LevelupStatusSetting> LoadAll()
        {
            string text = ResourceManager.Instance.GetTextAsset(fileName).text;
            // 一番最初の行が、データの名前
            // 2行目以降にデータが入っている
            text = text.Trim().Replace("\r", string.Empty) + "\n";
            List<string> lines = text.Split('\n').ToList();
            // Column names come from the header line, in file order.
            string[] headerElements = lines[0].Split(',');
            lines.RemoveAt(0);
            List<LevelupStatusSetting> statusList = new List<LevelupStatusSetting>();
            foreach (string line in lines)
            {
                statusList.Add(ParseLine(line, headerElements));
            }
            // Drops the rows that ParseLine rejected.
            return statusList.Where((st) => { return (st != null); }).ToList();
        }
        static LevelupStatusSetting ParseLine(string line, string[] headerElements)
        {
            string[] values = line.Split(',');
            // 1つしかなかったら空行だから何もしない
            if (values.Length == 1)
            {
                return null;
            }
            // For example, with seven headers a row holding six values is logged and skipped.
            if (values.Length != headerElements.Length)
            {
                // 行数がおかしいならエラーを吐く
                Debug.LogWarning(string.Format("can't load: {0}", line));
                return null;
            }
            var map = new Dictionary<string, string>();
            // Values pair with headers by position. A repeated header name would make
            // Dictionary.Add throw.
            for (int i = 0; i < values.Length; i++)
            {
                // 項目名と値を割り当てていく
                map.Add(headerElements[i], values[i]);
            }
            // Dictionaryを経由してsettingクラスに引き渡す
            LevelupStatusSetting setting = new LevelupStatusSetting(map);
            return setting;
        }
    }
}
