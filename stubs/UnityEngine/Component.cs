// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;

namespace UnityEngine
{
  /// <summary>
  /// Components reach their object's transform, name, tag and lookups through m_GameObject; the
  /// enabled setter and the coroutine calls hand over to EngineHost and Coroutines.
  /// </summary>
  public class Component : Object
  {
    internal GameObject m_GameObject;
    internal bool m_Awoken, m_OnEnabled, m_Started;
    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject.transform;
    public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
    internal bool CompareTag(string tag) => m_GameObject.tag == tag;
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    internal T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);
  }

  public class Behaviour : Component
  {
    internal bool m_Enabled = true;
    public bool enabled
    {
      get => m_Enabled;
      set { if (m_Enabled != value) { m_Enabled = value; EngineHost.EnabledChanged(this); } }
    }
    internal bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
  }

  public class MonoBehaviour : Behaviour
  {
    public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
    public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
    public void StopAllCoroutines() => Coroutines.StopAll(this);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Coroutines.AddInvoke(this, methodName, time, repeatRate);
  }

  public class ScriptableObject : Object
  {
    internal static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
  }
}
