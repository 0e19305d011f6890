// Stand-in for the Unity engine: Object (identity, destroyed-equals-null, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
  public class Object
  {
    internal bool m_Destroyed;
    string m_Name = "";
    public virtual string name { get => m_Name; set => m_Name = value; }
    public override string ToString() => name + " (" + GetType().FullName + ")";

    static bool IsNull(Object o) => o is null || o.m_Destroyed;
    public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);
    public override bool Equals(object o) => o is Object x ? this == x : o == null && IsNull(this);
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

    public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.ScheduleDestroy(obj); }

    public static void DontDestroyOnLoad(Object target)
    {
      GameObject go = target as GameObject ?? (target as Component)?.gameObject;
      if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
    }

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);
    public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);
    static Object FindObjectOfType(Type type, bool includeInactive)
    {
      foreach (GameObject go in EngineHost.SceneObjects)
        if (includeInactive || go.activeInHierarchy)
        {
          if (type.IsInstanceOfType(go)) return go;
          foreach (Component c in go.m_Components)
            if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
        }
      return null;
    }

    // ---- Instantiate ----
    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, (position, rotation));
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, (position, rotation));

    static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? place)
    {
      if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
      var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
      if (original is ScriptableObject so)
      {
        var copy = ScriptableObject.CreateInstance(so.GetType());
        map[so] = copy;
        CopyFields(so, copy, map, typeof(ScriptableObject));
        copy.name = so.name + "(Clone)";
        return copy;
      }
      GameObject src = original as GameObject ?? ((Component)original).gameObject;
      GameObject root;
      EngineHost.s_Hold++;
      try
      {
        root = CloneObject(src, map);
        root.name = src.name + "(Clone)";
        foreach (var pair in map)
          if (pair.Key is Component c && !(c is Transform))
            CopyFields(c, pair.Value, map, typeof(Component));
        Transform st = src.transform, t = root.transform;
        if (parent != null) t.SetParent(parent, false);
        // With worldPositionStays true, the clone keeps the source's world position and rotation
        // but copies its local scale as it is, whereas Unity also changes the local scale so that
        // the world scale stays the same under the new parent.
        if (place != null) { t.position = place.Value.pos; t.rotation = place.Value.rot; }
        else if (parent == null || worldStays) { t.position = st.position; t.rotation = st.rotation; }
      }
      finally { EngineHost.s_Hold--; }
      EngineHost.Refresh(root);
      return map[original];
    }

    static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
    {
      var go = new GameObject(src.name, src.transform.GetType(), src.m_ActiveSelf);
      go.tag = src.tag; go.layer = src.layer;
      map[src] = go;
      map[src.transform] = go.transform;
      Transform st = src.transform, t = go.transform;
      t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
      if (st is RectTransform sr) { var r = (RectTransform)t; r.sizeDelta = sr.sizeDelta; }
      foreach (Component c in src.m_Components)
        if (!(c is Transform) && !c.m_Destroyed) map[c] = go.AddRaw(c.GetType());
      foreach (Transform ch in st.m_Children)
        CloneObject(ch.gameObject, map).transform.SetParent(t, false);
      return go;
    }

    static readonly Assembly s_Engine = typeof(Object).Assembly;

    static void CopyFields(object from, object to, Dictionary<Object, Object> map, Type stop)
    {
      for (Type ty = from.GetType(); ty != stop && ty != typeof(object); ty = ty.BaseType)
      {
        bool engine = ty.Assembly == s_Engine;
        foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          if (f.IsDefined(typeof(NonSerializedAttribute)) || (f.IsInitOnly && !engine)) continue;
          // A private field of a game type is never copied here, even when it is marked
          // SerializeField, while Unity's Instantiate copies such fields into the clone.
          if (!engine && !f.IsPublic) continue;
          if (!engine && !Serialized(f.FieldType)) continue;
          f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
        }
      }
    }

    // The field types that Unity serializes: no delegates, interfaces, dictionaries or other generic classes but List<>.
    static bool Serialized(Type t) => !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface
      && !(t.IsGenericType && t.IsClass && t.GetGenericTypeDefinition() != typeof(List<>));

    static object CopyValue(object v, Dictionary<Object, Object> map, bool engine)
    {
      switch (v)
      {
        case null: return null;
        case Object o: return map.TryGetValue(o, out Object m) ? m : o;
        case Array a:
          var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
          for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, engine), i);
          return na;
        case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
          var nl = (IList)Activator.CreateInstance(v.GetType());
          foreach (object e in l) nl.Add(CopyValue(e, map, engine));
          return nl;
      }
      Type t = v.GetType();
      // Only engine classes are copied member by member. An object of a game class held in a
      // field, such as a Serializable class, ends up shared by the original and the clone, whereas
      // Unity gives the clone its own copy.
      if (engine && t.IsClass && t.Assembly == s_Engine && !(v is Delegate))
      {
        object c = RuntimeHelpers.GetUninitializedObject(t);
        CopyFields(v, c, map, typeof(object));
        return c;
      }
      return v;
    }
  }
}
