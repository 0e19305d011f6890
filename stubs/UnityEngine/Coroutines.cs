// Stand-in for the Unity engine: coroutines, yield instructions and InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// StartCoroutine runs a routine to its first yield at once; EngineHost then calls Run each frame
  /// to resume routines whose wait is over, and RunInvokes to call due InvokeRepeating methods by
  /// name.
  /// </summary>
  public class YieldInstruction { }

  public sealed class Coroutine : YieldInstruction
  {
    internal MonoBehaviour m_Owner;
    internal IEnumerator m_Routine;
    internal object m_Wait;
    internal double m_Until;
    internal int m_Frame;
    internal bool m_Done;
  }

  public sealed class WaitForSeconds : YieldInstruction
  {
    internal readonly float m_Seconds;
    public WaitForSeconds(float seconds) { m_Seconds = seconds; }
  }

  internal static class Coroutines
  {
    static List<Coroutine> s_Running = new List<Coroutine>();

    class Invocation { public MonoBehaviour owner; public string name; public double next; public float rate; }
    static List<Invocation> s_Invokes = new List<Invocation>();

    internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
    {
      if (!owner.gameObject.activeInHierarchy)
      {
        Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
        return null;
      }
      var co = new Coroutine { m_Owner = owner, m_Routine = routine };
      s_Running.Add(co);
      Step(co);
      return co;
    }

    // Runs the coroutine to its next yield and notes what it waits for.
    static void Step(Coroutine co)
    {
      bool more;
      try { more = co.m_Routine.MoveNext(); }
      catch (Exception e) { EngineHost.Report("coroutine of " + co.m_Owner.GetType().Name, e); more = false; }
      if (co.m_Done) return;
      if (!more) { Finish(co); return; }
      co.m_Wait = co.m_Routine.Current;
      co.m_Frame = Time.frameCount;
      if (co.m_Wait is WaitForSeconds w) co.m_Until = Time.s_Time + w.m_Seconds;
    }

    static void Finish(Coroutine co) { co.m_Done = true; s_Running.Remove(co); }

    static bool Ready(Coroutine co)
    {
      if (co.m_Wait is WaitForSeconds) return Time.s_Time + 1e-5 >= co.m_Until;
      // Anything else yielded, a Coroutine included, resumes next frame, whereas Unity waits for a
      // yielded Coroutine to finish.
      return co.m_Frame < Time.frameCount;
    }

    // One pass each frame, after Update.
    internal static void Run()
    {
      foreach (Coroutine co in s_Running.ToArray())
        if (!co.m_Done && Ready(co)) Step(co);
    }

    internal static void Stop(MonoBehaviour owner, Coroutine co)
    {
      foreach (Coroutine c in s_Running.ToArray())
        if (c.m_Owner == (object)owner && c == (object)co) Finish(c);
    }

    internal static void StopAll(MonoBehaviour owner)
    {
      foreach (Coroutine c in s_Running.ToArray())
        if (c.m_Owner == (object)owner) Finish(c);
    }

    internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
      => s_Invokes.Add(new Invocation { owner = owner, name = name, next = Time.s_Time + time, rate = rate });

    // One pass each frame, after the coroutines: calls that are due (each at most once a frame).
    internal static void RunInvokes()
    {
      foreach (Invocation i in s_Invokes.ToArray())
      {
        if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
        if (Time.s_Time + 1e-5 < i.next || !s_Invokes.Contains(i)) continue;
        i.next += i.rate;
        EngineHost.Call(i.owner, i.name, null);
      }
    }

    internal static void Reset() { s_Running.Clear(); s_Invokes.Clear(); }
  }
}
