// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file (env PLAYERPREFS_PATH, default PlayerPrefs.json), written at each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
  public static class PlayerPrefs
  {
    static string s_Path;
    static Dictionary<string, object> s_Values;

    static Dictionary<string, object> Values
    {
      get
      {
        string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
        if (string.IsNullOrEmpty(path)) path = "PlayerPrefs.json";
        if (s_Values != null && path == s_Path) return s_Values;
        s_Path = path;
        s_Values = new Dictionary<string, object>();
        if (File.Exists(path))
          foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
            s_Values[pair.Key] = pair.Value.ValueKind == JsonValueKind.String ? pair.Value.GetString() : pair.Value.GetInt32();
        return s_Values;
      }
    }

    static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
    static void Set(string key, object value) { Values[key] = value; Save(); }

    public static bool HasKey(string key) => Values.ContainsKey(key);
    public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
    public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetString(string key, string value) => Set(key, value);
    /// <summary>
    /// In Unity, Save is public and changes otherwise stay in memory until the application quits.
    /// Here Save stays private and rewrites the whole file at every set.
    /// </summary>
    static void Save() { var values = Values; File.WriteAllText(s_Path, JsonSerializer.Serialize(values)); }
  }
}
