// Stand-in for the Unity engine: GameObject (components, activation, tags, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// A GameObject registers with EngineHost when built and adds its Transform as its first
  /// component; SetActive, AddComponent and the public constructor hand activation changes to
  /// EngineHost, while the lookups walk the component list and the transform tree.
  /// </summary>
  public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

  public sealed class GameObject : Object
  {
    internal readonly List<Component> m_Components = new List<Component>();
    internal Transform m_Transform;
    internal bool m_ActiveSelf = true, m_Activated, m_AssetRoot, m_DontDestroy;

    public GameObject(string name) : this(name, typeof(Transform), true) { EngineHost.Refresh(this); }
    // A prefab asset: never awake, never in the scene; children parented under it are assets too.
    internal GameObject(string name, bool asset) : this(name, typeof(Transform), true) { m_AssetRoot = asset; }
    internal GameObject(string name, Type transformType, bool active)
    {
      this.name = name;
      m_ActiveSelf = active;
      m_Transform = (Transform)Activator.CreateInstance(transformType, true);
      m_Transform.m_GameObject = this;
      m_Components.Add(m_Transform);
      EngineHost.Register(this);
    }

    public Transform transform => m_Transform;
    public GameObject gameObject => this;
    /// <summary>
    /// Any string is accepted as a tag, whereas Unity reports an error for a tag not defined in the
    /// project.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }
    public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
    internal bool IsAsset => m_AssetRoot || (m_Transform.m_Parent != null && m_Transform.m_Parent.m_GameObject.IsAsset);

    public void SetActive(bool value)
    {
      if (m_ActiveSelf == value) return;
      m_ActiveSelf = value;
      EngineHost.Refresh(this);
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    internal Component GetComponent(Type type)
    {
      foreach (Component c in m_Components)
        if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
      return null;
    }
    public T[] GetComponents<T>()
    {
      var list = new List<T>();
      foreach (Component c in m_Components)
        if (!c.m_Destroyed && c is T t) list.Add(t);
      return list.ToArray();
    }
    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
      T[] all = GetComponentsInChildren<T>(includeInactive);
      return all.Length > 0 ? all[0] : default;
    }
    internal T[] GetComponentsInChildren<T>(bool includeInactive)
    {
      var list = new List<T>();
      Collect(this, includeInactive, list);
      return list.ToArray();
    }
    static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
    {
      if (!includeInactive && !go.activeInHierarchy) return;
      foreach (Component c in go.m_Components)
        if (!c.m_Destroyed && c is T t) list.Add(t);
      foreach (Transform ch in go.m_Transform.m_Children) Collect(ch.m_GameObject, includeInactive, list);
    }
    internal T GetComponentInParent<T>()
    {
      for (Transform t = m_Transform; t != null; t = t.m_Parent)
        if (t.m_GameObject.activeInHierarchy && t.m_GameObject.GetComponent(typeof(T)) is T found) return found;
      return default;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
      if (type == typeof(RectTransform))
      {
        if (!(m_Transform is RectTransform)) m_Transform.ReplaceByRect();
        return m_Transform;
      }
      Component c = AddRaw(type);
      EngineHost.Added(c);
      return c;
    }
    internal Component AddRaw(Type type)
    {
      var c = (Component)Activator.CreateInstance(type, true);
      c.m_GameObject = this;
      m_Components.Add(c);
      return c;
    }

    internal void SendMessage(string methodName, object value, SendMessageOptions options)
    {
      bool found = false;
      foreach (Component c in m_Components.ToArray())
        if (c is MonoBehaviour && !c.m_Destroyed) found |= EngineHost.Call(c, methodName, value);
      if (!found && options == SendMessageOptions.RequireReceiver)
        Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
    }
  }
}
