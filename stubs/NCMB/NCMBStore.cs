// Stand-in for the NCMB backend's data store: one JSON file per class, an array of rows with "objectId" and the fields,
// in the folder named by NCMB_STORE_PATH (default: <persistentDataPath>/ncmb).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace NCMB
{
    /// <summary>
    /// Reads a class's whole file into memory on every Load and rewrites the whole file on every
    /// Write, on the local disk, where the NCMB SDK keeps objects on the mobile backend's servers
    /// and reaches them over its REST API.
    /// </summary>
    internal static class NCMBStore
    {
        private static string Folder
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("NCMB_STORE_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Application.persistentDataPath, "ncmb") : path;
            }
        }

        /// <summary>
        /// 数値は整数ならlong、そうでなければdouble、文字列はstring、真偽はboolで比べる
        /// </summary>
        internal static readonly Comparer<object> ValueComparer = Comparer<object>.Create((a, b) =>
            a == null || b == null ? (a == null ? 0 : 1) - (b == null ? 0 : 1)
            : a is string || b is string ? string.CompareOrdinal(a.ToString(), b.ToString())
            : Convert.ToDouble(a).CompareTo(Convert.ToDouble(b)));

        internal static List<Dictionary<string, object>> Load(string className)
        {
            return Guard(() =>
            {
                var file = FileOf(className);
                if (!File.Exists(file)) return new List<Dictionary<string, object>>();
                using var doc = JsonDocument.Parse(File.ReadAllText(file));
                return doc.RootElement.EnumerateArray()
                    .Select(r => r.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value)))
                    .ToList();
            });
        }

        internal static void Write(string className, List<Dictionary<string, object>> rows)
        {
            Guard(() =>
            {
                File.WriteAllText(FileOf(className), JsonSerializer.Serialize(rows));
                return 0;
            });
        }

        // フォルダが作れない(パスがファイルなど)ときはここで失敗する
        private static string FileOf(string className)
        {
            Directory.CreateDirectory(Folder);
            return Path.Combine(Folder, className + ".json");
        }

        internal static object Normalize(object value)
        {
            return FromJson(JsonSerializer.SerializeToElement(value));
        }

        private static object FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Array: return e.EnumerateArray().Select(FromJson).ToList();
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value));
                default: return null;
            }
        }

        // 読み書きできないストアは通信エラーとして返す
        private static R Guard<R>(Func<R> action)
        {
            try
            {
                return action();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is InvalidOperationException)
            {
                throw new NCMBException("E500001", "The data store could not be read or written: " + e.Message);
            }
        }
    }
}
