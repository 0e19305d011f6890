// Stand-in for the Unity engine: Resources, the reader of the data files beside the program, and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
  public class TextAsset : Object
  {
    public TextAsset(string text) { this.text = text; }

    public string text { get; }
  }

  /// <summary>
  /// Assets are the files under Resources beside the program, found by their path without the ending:
  /// NAME.json (a ScriptableObject by "type", or a prefab when "type" is "GameObject"), NAME.txt (TextAsset),
  /// NAME.wav (an AudioClip placeholder). Each is read once and the same object is given back after.
  /// </summary>
  public static class Resources
  {
    const BindingFlags c_Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    static Dictionary<string, string> s_Files;
    static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
    static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();
    static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

    public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

    /// <summary>Every asset of the type in the folder and its sub-folders, in path order.</summary>
    public static T[] LoadAll<T>(string path) where T : Object
    {
      string prefix = path.TrimEnd('/') + "/";
      return Files.Keys.Where(k => k.StartsWith(prefix, StringComparison.Ordinal)).OrderBy(k => k, StringComparer.Ordinal)
        .Select(k => As(LoadAsset(k), typeof(T))).OfType<T>().ToArray();
    }

    static Object Load(string path, Type type)
    {
      Object asset = LoadAsset(path);
      return asset is null ? null : As(asset, type);
    }

    static Dictionary<string, string> Files
    {
      get
      {
        if (s_Files == null)
        {
          string root = Path.Combine(AppContext.BaseDirectory, "Resources");
          s_Files = new Dictionary<string, string>();
          foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
          {
            string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
            s_Files[rel.Substring(0, rel.Length - Path.GetExtension(rel).Length)] = file;
          }
        }
        return s_Files;
      }
    }

    /// <summary>The asset itself, or for a component type that prefab's component of the type.</summary>
    static Object As(Object asset, Type type)
    {
      if (type.IsInstanceOfType(asset)) return asset;
      if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
        return type.IsInstanceOfType(go.transform) ? go.transform : go.GetComponent(type);
      return null;
    }

    static Object LoadAsset(string path)
    {
      if (s_Assets.TryGetValue(path, out Object cached)) return cached;
      if (!Files.TryGetValue(path, out string file)) return null;
      string name = Path.GetFileNameWithoutExtension(file);
      switch (Path.GetExtension(file))
      {
        case ".txt": return Keep(path, new TextAsset(File.ReadAllText(file)), name);
        case ".wav": return Keep(path, new AudioClip(name), name);
      }

      using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
      JsonElement json = doc.RootElement;
      string typeName = json.GetProperty("type").GetString();
      if (typeName == "GameObject")
      {
        // Fields are set once the whole hierarchy exists, so "./Child" references find their part.
        var parts = new List<KeyValuePair<object, JsonElement>>();
        GameObject root = Build(json, name, null, parts);
        Keep(path, root, name);
        foreach (var part in parts) SetMembers(part.Key, part.Value, root);
        return root;
      }
      Object data = (Object)Activator.CreateInstance(FindType(typeName), true);
      Keep(path, data, name);
      SetMembers(data, json, null);
      return data;
    }

    static Object Keep(string path, Object asset, string name)
    {
      asset.name = name;
      s_Assets[path] = asset;
      return asset;
    }

    static GameObject Build(JsonElement json, string name, Transform parent, List<KeyValuePair<object, JsonElement>> parts)
    {
      var go = new GameObject(name, true);
      if (json.TryGetProperty("components", out JsonElement components))
      {
        foreach (JsonElement c in components.EnumerateArray())
        {
          Type type = FindType(c.GetProperty("type").GetString());
          parts.Add(new KeyValuePair<object, JsonElement>(type == typeof(Transform) ? go.transform : go.AddComponent(type), c));
        }
      }
      Transform tr = go.transform;
      if (parent != null) tr.SetParent(parent, false);
      if (json.TryGetProperty("position", out JsonElement v)) tr.localPosition = Vec3(v, 0f);
      if (json.TryGetProperty("rotation", out v)) tr.localRotation = Quaternion.Euler(0f, 0f, v.GetSingle());
      if (json.TryGetProperty("scale", out v)) tr.localScale = Vec3(v, 1f);
      if (json.TryGetProperty("tag", out v)) go.tag = v.GetString();
      if (json.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
      if (json.TryGetProperty("children", out v))
      {
        foreach (JsonElement child in v.EnumerateArray()) Build(child, child.GetProperty("name").GetString(), tr, parts);
      }
      if (json.TryGetProperty("active", out v) && !v.GetBoolean()) go.SetActive(false);
      return go;
    }

    static void SetMembers(object target, JsonElement json, GameObject root)
    {
      foreach (JsonProperty p in json.EnumerateObject())
      {
        if (p.Name == "type") continue;
        FieldInfo field = null;
        for (Type t = target.GetType(); field == null && t != null; t = t.BaseType) field = t.GetField(p.Name, c_Members);
        if (field != null)
        {
          field.SetValue(target, Value(p.Value, field.FieldType, root));
          continue;
        }
        PropertyInfo property = target.GetType().GetProperties().FirstOrDefault(x => x.Name == p.Name && x.CanWrite)
          ?? throw new MissingMemberException(target.GetType().Name, p.Name);
        property.SetValue(target, Value(p.Value, property.PropertyType, root));
      }
    }

    static object Value(JsonElement v, Type type, GameObject root)
    {
      if (v.ValueKind == JsonValueKind.Null) return null;
      if (type == typeof(string)) return v.GetString();
      if (type == typeof(bool)) return v.GetBoolean();
      if (type.IsEnum) return Enum.Parse(type, v.GetString());
      if (type.IsPrimitive) return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
      if (type == typeof(Vector2)) return (Vector2)Vec3(v, 0f);
      if (type == typeof(Vector3)) return Vec3(v, 0f);
      if (type == typeof(Color))
      {
        float[] c = Floats(v);
        return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f);
      }
      if (type == typeof(AnimationCurve))
        return new AnimationCurve(v.EnumerateArray().Select(k => new Keyframe(k[0].GetSingle(), k[1].GetSingle())).ToArray());
      if (type.IsArray)
      {
        object[] items = v.EnumerateArray().Select(x => Value(x, type.GetElementType(), root)).ToArray();
        Array array = Array.CreateInstance(type.GetElementType(), items.Length);
        Array.Copy(items, array, items.Length);
        return array;
      }
      if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
      {
        var list = (IList)Activator.CreateInstance(type);
        foreach (JsonElement x in v.EnumerateArray()) list.Add(Value(x, type.GetGenericArguments()[0], root));
        return list;
      }

      string s = v.GetString();
      // A Sprite, Material or AudioClip named in the data is a bare placeholder that holds only
      // that name. It is made once for each type and name and then shared, rather than being a
      // loaded asset as Unity would give.
      if (type == typeof(Sprite) || type == typeof(Material) || type == typeof(AudioClip))
      {
        string key = type.Name + "/" + s;
        if (!s_Placeholders.TryGetValue(key, out Object placeholder))
          s_Placeholders[key] = placeholder = (Object)Activator.CreateInstance(type, s);
        return placeholder;
      }
      if (s.StartsWith("."))
      {
        // "./Child/Grandchild" inside the same prefab; "." is its root.
        Transform part = root.transform;
        foreach (string name in s.Split('/').Skip(1)) part = part.Find(name);
        return As(part.gameObject, type);
      }
      return As(LoadAsset(s), type);
    }

    static float[] Floats(JsonElement v) { return v.EnumerateArray().Select(x => x.GetSingle()).ToArray(); }

    static Vector3 Vec3(JsonElement v, float z)
    {
      float[] a = Floats(v);
      return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : z);
    }

    static Type FindType(string name)
    {
      if (!s_Types.TryGetValue(name, out Type type))
      {
        type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
          .FirstOrDefault(t => t.Name == name && typeof(Object).IsAssignableFrom(t))
          ?? throw new TypeLoadException("Resources: no type " + name);
        s_Types[name] = type;
      }
      return type;
    }

    static IEnumerable<Type> Types(Assembly assembly)
    {
      try { return assembly.GetTypes(); }
      catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
    }
  }
}
