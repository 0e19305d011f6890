// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;

namespace UnityEngine
{
  public class Component : Object
  {
    internal GameObject m_GameObject;
    internal bool m_Awoken, m_OnEnabled, m_Started;
    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject.transform;
    public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
    public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
    public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
    public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
      => m_GameObject.SendMessage(methodName, value, options);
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
    public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
  }

  public class MonoBehaviour : Behaviour
  {
    public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
    public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine, null);
    public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, null, routine);
    public void StopAllCoroutines() => Coroutines.StopAll(this);
    public void Invoke(string methodName, float time) => Coroutines.AddInvoke(this, methodName, time, -1);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Coroutines.AddInvoke(this, methodName, time, repeatRate);
    public void CancelInvoke() => Coroutines.CancelInvoke(this, null);
    public void CancelInvoke(string methodName) => Coroutines.CancelInvoke(this, methodName);
  }

  public class ScriptableObject : Object
  {
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
  }
}
