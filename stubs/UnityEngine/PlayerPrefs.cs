// Stand-in for the Unity engine's PlayerPrefs (engine not rebuilt): kept in memory, read from and saved to a JSON file
// (PLAYERPREFS_PATH, else playerprefs.json in the working folder) as {"key": {"t": "int"|"float"|"string", "v": value}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != "" ? p : "playerprefs.json";

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return data;
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    JsonElement v = p.Value.GetProperty("v");
                    string t = p.Value.GetProperty("t").GetString();
                    data[p.Name] = t == "int" ? v.GetInt32() : t == "float" ? v.GetSingle() : (object)v.GetString();
                }
                return data;
            }
        }

        static T Get<T>(string key, T defaultValue) => Data.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() => Data.Clear();

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            using FileStream file = File.Create(FilePath);
            using var w = new Utf8JsonWriter(file, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
            w.WriteStartObject();
            foreach (KeyValuePair<string, object> kv in Data)
            {
                w.WriteStartObject(kv.Key);
                w.WriteString("t", kv.Value is int ? "int" : kv.Value is float ? "float" : "string");
                if (kv.Value is int i) w.WriteNumber("v", i);
                else if (kv.Value is float f) w.WriteNumber("v", f);
                else w.WriteString("v", (string)kv.Value);
                w.WriteEndObject();
            }
            w.WriteEndObject();
        }
    }
}
