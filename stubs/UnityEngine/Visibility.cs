// Stand-in for the Unity engine (renderer visibility): OnBecameVisible, sent once a renderer's bounds first meet Camera.main's view.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  internal static class Visibility
  {
    static readonly HashSet<Renderer> s_Seen = new HashSet<Renderer>();

    internal static void Check()
    {
      s_Seen.RemoveWhere(r => r == null);
      Camera camera = Camera.main;
      if (camera == null) return;
      Vector3 eye = camera.transform.position;
      float h = camera.orthographicSize, w = h * camera.aspect;
      foreach (Renderer r in EngineHost.Live<Renderer>())
      {
        if (!r.enabled || s_Seen.Contains(r)) continue;
        Transform t = r.transform;
        Vector3 p = t.position, s = t.lossyScale, u = t.rotation * Vector3.right;
        Vector2 size = r is SpriteRenderer sprite ? sprite.size : Vector2.one;
        float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
        float ex = hx * Math.Abs(u.x) + hy * Math.Abs(u.y), ey = hx * Math.Abs(u.y) + hy * Math.Abs(u.x);
        if (Math.Abs(p.x - eye.x) > w + ex || Math.Abs(p.y - eye.y) > h + ey) continue;
        s_Seen.Add(r);
        r.gameObject.SendMessage("OnBecameVisible", null, SendMessageOptions.DontRequireReceiver);
      }
    }
  }
}
