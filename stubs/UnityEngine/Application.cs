// Stand-in for UnityEngine.Application, PlayerPrefs and JsonUtility: data under a folder named by UNITY_PERSISTENT_DATA_PATH.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// 環境変数 UNITY_PERSISTENT_DATA_PATH のフォルダ(既定は今のフォルダの PersistentData)。なければ作る
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") is string p && p != "" ? p : "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it with the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        /// <summary>
        /// 空の(透明な 1x1 の)PNG を書く。モバイルと同じく persistentDataPath からの相対
        /// </summary>
        public static void CaptureScreenshot(string filename) =>
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename),
                Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mP4DwQACfsD/Wj6HMwAAAAASUVORK5CYII="));
    }

    /// <summary>
    /// persistentDataPath の PlayerPrefs.json に保つ(Save で書く)
    /// </summary>
    public static class PlayerPrefs
    {
        private static string loadedPath;

        private static Dictionary<string, object> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (FilePath != loadedPath)
                {
                    loadedPath = FilePath;
                    values = !File.Exists(loadedPath) ? new Dictionary<string, object>()
                        : JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedPath))
                            .ToDictionary(pair => pair.Key, pair => pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32() : pair.Value.GetString());
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    /// <summary>
    /// Unity がシリアライズするフィールドだけを System.Text.Json で読み書きする
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UseSerializedFields } }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        private static void UseSerializedFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            for (var type = info.Type; type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Cloner.IsSerialized(field))
                    {
                        var property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                        property.Get = field.GetValue;
                        property.Set = field.SetValue;
                        info.Properties.Add(property);
                    }
        }
    }
}
