// Stand-in for the Unity engine: EngineHost, the player loop (objects, lifecycle messages, frames, scenes).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  /// <summary>
  /// Tests drive it through Run and Frame: each frame adds a fixed sixtieth of a second, ignoring
  /// Application.targetFrameRate, then loads a pending scene and runs queued Start calls, fixed
  /// steps with physics, Update, coroutines, repeating invokes, deferred destroys, visibility
  /// checks and OnGUI. Activation changes, added components and enabled changes become Awake,
  /// OnEnable and OnDisable calls, and messages reach scripts by reflection, with exceptions
  /// printed rather than thrown.
  /// </summary>
  public static class EngineHost
  {
    const float FrameTime = 1f / 60;
    static readonly List<GameObject> s_Objects = new List<GameObject>();
    internal static int s_Hold; // > 0 while a scene or a clone is built: new objects wait to be woken
    static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
    internal static int s_PendingLoad = -1;
    static readonly List<Object> s_ToDestroy = new List<Object>();
    static readonly List<Component> s_StartQueue = new List<Component>();
    static List<string> s_Labels = new List<string>(), s_LastLabels = new List<string>();

    // ---- scenes ----
    public static void RegisterScene(string name, Action build) => s_Scenes.Add((name, build));
    public static void ClearScenes() => s_Scenes.Clear();
    internal static int SceneIndex(string name) => s_Scenes.FindIndex(s => s.name == name);
    public static void LoadSceneNow(string name) => LoadSceneNow(SceneIndex(name));
    public static void LoadSceneNow(int index)
    {
      s_PendingLoad = -1;
      if (index < 0 || index >= s_Scenes.Count) { Console.Error.WriteLine("Scene " + index + " is not registered"); return; }
      DestroyRoots(true);
      s_Hold++;
      try { s_Scenes[index].build(); }
      catch (Exception e) { Report("building scene " + s_Scenes[index].name, e); }
      finally { s_Hold--; }
      var on = new List<Component>();
      var off = new List<Component>();
      foreach (GameObject go in s_Objects.ToArray()) Collect(go, false, on, off);
      Apply(on, off);
    }

    // ---- the state between tests ----
    public static void Reset()
    {
      DestroyRoots(false);
      s_ToDestroy.Clear(); s_StartQueue.Clear();
      s_PendingLoad = -1;
      s_Hold = 0;
      Coroutines.Reset();
      Input.Reset();
      s_Labels = new List<string>(); s_LastLabels = new List<string>();
      Time.s_Time = Time.s_Unscaled = Time.s_Fixed = 0;
      Time.s_Delta = Time.unscaledDeltaTime = 0;
      Time.frameCount = 0;
      Time.timeScale = 1;
      Time.fixedDeltaTime = 0.02f;
      Physics2D.gravity = new Vector2(0, -9.81f);
    }

    // ---- the frame ----
    public static void Run(float seconds)
    {
      int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
      for (int i = 0; i < frames; i++) Frame();
    }

    public static void Frame()
    {
      Time.frameCount++;
      Time.unscaledDeltaTime = FrameTime;
      Time.s_Unscaled += FrameTime;
      Time.s_Delta = FrameTime * Time.timeScale;
      Time.s_Time += Time.s_Delta;
      Input.NextFrame();
      if (s_PendingLoad >= 0) LoadSceneNow(s_PendingLoad);
      RunStarts();
      // Fixed steps catch up with scaled time without any cap, whereas Unity limits a frame's
      // catch-up by Time.maximumDeltaTime.
      while (Time.timeScale > 0 && Time.s_Fixed + Time.fixedDeltaTime <= Time.s_Time + 1e-6)
      {
        float step = Time.fixedDeltaTime;
        Time.s_Fixed += step;
        Time.s_InFixed = true;
        try
        {
          Dispatch("FixedUpdate", null);
          Physics2D.Simulate(step);
        }
        finally { Time.s_InFixed = false; }
      }
      // LateUpdate is never sent and OnGUI goes out once a frame, whereas Unity sends LateUpdate
      // after Update and calls OnGUI several times a frame.
      Dispatch("Update", null);
      Coroutines.Run();
      Coroutines.RunInvokes();
      RunDestroys();
      Visibility.Check();
      s_Labels = new List<string>();
      Dispatch("OnGUI", null);
      s_LastLabels = s_Labels;
    }

    // ---- input, focus, GUI ----
    public static void SetFinger(bool down, Vector3 screenPosition) => Input.Set(down, screenPosition);
    public static void SetFocus(bool focus) => Dispatch("OnApplicationFocus", focus, false);
    public static IReadOnlyList<string> GuiLabels => s_LastLabels;
    internal static void AddGuiLabel(string text) => s_Labels.Add(text);

    // ---- the objects ----
    internal static void Register(GameObject go) => s_Objects.Add(go);

    public static IEnumerable<GameObject> SceneObjects
      => s_Objects.FindAll(go => !go.m_Destroyed && !go.IsAsset);

    internal static IEnumerable<T> Live<T>() where T : Component
    {
      var list = new List<T>();
      foreach (GameObject go in s_Objects)
        if (!go.m_Destroyed && go.activeInHierarchy && !go.IsAsset)
          foreach (Component c in go.m_Components)
            if (c is T t && !c.m_Destroyed) list.Add(t);
      return list;
    }

    // ---- the lifecycle ----
    static bool IsEnabled(Component c) => !(c is Behaviour b) || b.m_Enabled;

    // Sends Awake/OnEnable or OnDisable to the objects under go whose active state changed.
    internal static void Refresh(GameObject go)
    {
      var on = new List<Component>();
      var off = new List<Component>();
      Collect(go, true, on, off);
      Apply(on, off);
    }

    static void Collect(GameObject go, bool recurse, List<Component> on, List<Component> off)
    {
      if (go.m_Destroyed) return;
      bool now = go.activeInHierarchy && !go.IsAsset;
      if (now && !go.m_Activated && s_Hold == 0) { go.m_Activated = true; on.AddRange(go.m_Components); }
      else if (!now && go.m_Activated) { go.m_Activated = false; off.AddRange(go.m_Components); }
      if (recurse)
        foreach (Transform t in go.transform.m_Children.ToArray()) Collect(t.m_GameObject, true, on, off);
    }

    static void Apply(List<Component> on, List<Component> off)
    {
      foreach (Component c in off)
      {
        Disable(c);
        if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
      }
      foreach (Component c in on)
        if (!c.m_Awoken && !c.m_Destroyed && c.m_GameObject.m_Activated) { c.m_Awoken = true; Call(c, "Awake", null); }
      foreach (Component c in on) Enable(c);
    }

    static void Enable(Component c)
    {
      if (c.m_Destroyed || c.m_OnEnabled || !c.m_Awoken || !c.m_GameObject.m_Activated || !IsEnabled(c)) return;
      c.m_OnEnabled = true;
      Call(c, "OnEnable", null);
      if (!c.m_Started) s_StartQueue.Add(c);
    }

    static void Disable(Component c)
    {
      if (!c.m_OnEnabled) return;
      c.m_OnEnabled = false;
      Call(c, "OnDisable", null);
    }

    internal static void Added(Component c)
    {
      if (c.m_GameObject.m_Activated) Apply(new List<Component> { c }, new List<Component>());
    }

    internal static void EnabledChanged(Behaviour b)
    {
      if (b.m_Enabled) Enable(b); else Disable(b);
    }

    static void RunStarts()
    {
      while (s_StartQueue.Count > 0)
      {
        Component[] queue = s_StartQueue.ToArray();
        s_StartQueue.Clear();
        foreach (Component c in queue) StartOnce(c);
      }
    }

    static void StartOnce(Component c)
    {
      if (c.m_Started || c.m_Destroyed || !c.m_OnEnabled) return;
      c.m_Started = true;
      Call(c, "Start", null);
    }

    // Sends a message to every enabled component of the woken objects, in creation order.
    static void Dispatch(string message, object arg, bool start = true)
    {
      foreach (GameObject go in s_Objects.ToArray())
      {
        if (!go.m_Activated || go.m_Destroyed) continue;
        foreach (Component c in go.m_Components.ToArray())
        {
          if (!c.m_OnEnabled || c.m_Destroyed || !go.m_Activated) continue;
          if (start && !c.m_Started) { StartOnce(c); if (!c.m_OnEnabled) continue; }
          Call(c, message, arg);
        }
      }
    }

    // ---- destroying ----
    internal static void ScheduleDestroy(Object obj)
    {
      if (!s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
    }

    // Destroys at once the scene's root objects (not the prefab assets; with keepDontDestroy, not those marked DontDestroyOnLoad).
    static void DestroyRoots(bool keepDontDestroy)
    {
      foreach (GameObject go in s_Objects.ToArray())
        if (!go.m_Destroyed && go.transform.m_Parent == null && !(keepDontDestroy && go.m_DontDestroy) && !go.IsAsset) DestroyNow(go);
    }

    static void RunDestroys()
    {
      while (s_ToDestroy.Count > 0)
      {
        Object[] list = s_ToDestroy.ToArray();
        s_ToDestroy.Clear();
        foreach (Object o in list) DestroyNow(o);
      }
    }

    internal static void DestroyNow(Object obj)
    {
      if (obj.m_Destroyed) return;
      var comps = new List<Component>();
      var gos = new List<GameObject>();
      if (obj is GameObject go)
      {
        AddTree(go, gos);
        foreach (GameObject g in gos) comps.AddRange(g.m_Components);
      }
      else if (obj is Transform) { Console.Error.WriteLine("Can't destroy Transform component of '" + obj.name + "'."); return; }
      else if (obj is Component c) comps.Add(c);
      foreach (Component c in comps) Disable(c);
      foreach (Component c in comps)
      {
        if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
        if (c.m_Awoken && !c.m_Destroyed) Call(c, "OnDestroy", null);
      }
      foreach (Component c in comps) { c.m_Destroyed = true; c.m_GameObject.m_Components.Remove(c); }
      foreach (GameObject g in gos) { g.m_Destroyed = true; g.m_Activated = false; s_Objects.Remove(g); }
      if (obj is GameObject root) root.transform.m_Parent?.m_Children.Remove(root.transform);
      obj.m_Destroyed = true;
    }

    static void AddTree(GameObject go, List<GameObject> list)
    {
      list.Add(go);
      foreach (Transform t in go.transform.m_Children) AddTree(t.m_GameObject, list);
    }

    // ---- messages ----
    static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

    // The method NAME on the most derived class upward, whatever its access, taking no parameter or one.
    static MethodInfo FindMethod(Type type, string name)
    {
      if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
      for (Type t = type; m == null && t != null && t != typeof(object); t = t.BaseType)
        foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          if (x.Name == name && x.GetParameters().Length <= 1) { m = x; break; }
      return s_Methods[(type, name)] = m;
    }

    // Calls the message on target; true when it has the method. Exceptions are printed to standard error.
    internal static bool Call(object target, string name, object arg)
    {
      MethodInfo m = FindMethod(target.GetType(), name);
      if (m == null) return false;
      try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
      catch (TargetInvocationException e) { Report(name + " of " + target.GetType().Name, e.InnerException); }
      catch (ArgumentException e) { Report(name + " of " + target.GetType().Name, e); }
      return true;
    }

    public static void Report(string where, Exception e) => Console.Error.WriteLine("Exception in " + where + ": " + e);
  }
}
