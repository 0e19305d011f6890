// Stand-in for the Unity engine (2D physics): bodies, colliders, contacts and their messages, CircleCastAll.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public enum ForceMode2D { Force = 0, Impulse = 1 }

  public class Rigidbody2D : Component
  {
    public bool isKinematic;
    public float gravityScale = 1, mass = 1, angularVelocity;
    public Vector2 velocity;
    internal Vector2? m_MoveTo;
    internal Vector2 m_KinematicVelocity; // a kinematic body's move of this step, per second

    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
      if (!isKinematic) velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
    }

    public void MovePosition(Vector2 position) => m_MoveTo = position;

    internal float InverseMass => isKinematic ? 0 : 1 / mass;
    internal Vector2 Velocity => isKinematic ? m_KinematicVelocity : velocity;
  }

  public abstract class Collider2D : Behaviour
  {
    public bool isTrigger;
    internal Rigidbody2D m_Body;
    internal Vector2 m_C, m_U, m_V; // centre and axes in the world

    // Takes the shape's place in the world from the transform.
    internal virtual void Pose()
    {
      m_C = transform.position;
      Quaternion r = transform.rotation;
      m_U = ((Vector2)(r * Vector3.right)).normalized;
      m_V = new Vector2(-m_U.y, m_U.x);
    }

    // Half the shape's width along a unit axis.
    internal abstract float Extent(Vector2 axis);

    // The point of the outline nearest p, and p's distance to the shape (below 0 inside).
    internal abstract Vector2 Closest(Vector2 p, out float dist);
  }

  public class CircleCollider2D : Collider2D
  {
    public float radius = 0.5f;
    internal float m_R;

    internal override void Pose()
    {
      base.Pose();
      Vector3 s = transform.lossyScale;
      m_R = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
    }

    internal override float Extent(Vector2 axis) => m_R;

    internal override Vector2 Closest(Vector2 p, out float dist)
    {
      Vector2 d = p - m_C;
      float m = d.magnitude;
      dist = m - m_R;
      return m_C + (m > 1e-6f ? d / m : Vector2.up) * m_R;
    }
  }

  public class BoxCollider2D : Collider2D
  {
    public Vector2 size = Vector2.one;
    internal float m_HX, m_HY;

    internal override void Pose()
    {
      base.Pose();
      Vector3 s = transform.lossyScale;
      m_HX = Math.Abs(size.x * s.x) / 2;
      m_HY = Math.Abs(size.y * s.y) / 2;
    }

    internal override float Extent(Vector2 axis)
      => m_HX * Math.Abs(Vector2.Dot(m_U, axis)) + m_HY * Math.Abs(Vector2.Dot(m_V, axis));

    internal override Vector2 Closest(Vector2 p, out float dist)
    {
      Vector2 d = p - m_C;
      float x = Vector2.Dot(d, m_U), y = Vector2.Dot(d, m_V);
      float cx = Mathf.Clamp(x, -m_HX, m_HX), cy = Mathf.Clamp(y, -m_HY, m_HY);
      if (cx != x || cy != y) dist = new Vector2(x - cx, y - cy).magnitude;
      else if (m_HX - Math.Abs(x) < m_HY - Math.Abs(y)) { dist = Math.Abs(x) - m_HX; cx = Mathf.Sign(x) * m_HX; }
      else { dist = Math.Abs(y) - m_HY; cy = Mathf.Sign(y) * m_HY; }
      return m_C + m_U * cx + m_V * cy;
    }

    internal Vector2[] Corners()
    {
      Vector2 u = m_U * m_HX, v = m_V * m_HY;
      return new[] { m_C + u + v, m_C + u - v, m_C - u + v, m_C - u - v };
    }
  }

  public struct ContactPoint2D
  {
    public Vector2 point, normal;
  }

  // What the other object of a contact was.
  public class Collision2D
  {
    public GameObject gameObject;
    public Transform transform;
    public ContactPoint2D[] contacts;
  }

  public struct RaycastHit2D
  {
    public Collider2D collider;
    public Rigidbody2D rigidbody;
    public Transform transform;
    public Vector2 point, normal, centroid;
    public float distance;
  }

  public static class Physics2D
  {
    public static Vector2 gravity = new Vector2(0, -9.81f);
    const float Margin = 0.01f; // shapes this close count as touching
    const int Iterations = 10;
    static HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

    // One step: moves the bodies, finds the contacts, pushes the bodies apart, then sends the messages.
    internal static void Simulate(float step)
    {
      foreach (Rigidbody2D b in EngineHost.Live<Rigidbody2D>())
      {
        Transform t = b.transform;
        b.m_KinematicVelocity = Vector2.zero;
        if (b.m_MoveTo is Vector2 to)
        {
          Vector3 p = t.position;
          b.m_KinematicVelocity = (to - (Vector2)p) / step;
          t.position = new Vector3(to.x, to.y, p.z);
          b.m_MoveTo = null;
        }
        if (b.isKinematic) continue;
        b.velocity += gravity * b.gravityScale * step;
        if (b.velocity != Vector2.zero) t.position += (Vector3)(b.velocity * step);
        if (b.angularVelocity != 0) t.rotation = Quaternion.AngleAxis(b.angularVelocity * step, Vector3.forward) * t.rotation;
      }

      var cols = new List<Collider2D>();
      foreach (Collider2D c in EngineHost.Live<Collider2D>())
        if (c.enabled) { c.m_Body = c.GetComponentInParent<Rigidbody2D>(); c.Pose(); cols.Add(c); }

      var found = new List<(Collider2D a, Collider2D b, Vector2 n, Vector2 p)>();
      for (int i = 0; i < cols.Count; i++)
        for (int j = i + 1; j < cols.Count; j++)
        {
          Collider2D a = cols[i], b = cols[j];
          // Only pairs with no body on either side, or with the same body, are skipped. A
          // kinematic body that meets a static collider or another kinematic body still gets
          // collision messages, which Unity sends for such pairs only when full kinematic contacts
          // are turned on.
          if (a.m_Body == null && b.m_Body == null || a.m_Body == b.m_Body || a.gameObject == b.gameObject) continue;
          Vector2 d = b.m_C - a.m_C;
          if (Math.Abs(d.x) > a.Extent(Vector2.right) + b.Extent(Vector2.right) + Margin
            || Math.Abs(d.y) > a.Extent(Vector2.up) + b.Extent(Vector2.up) + Margin) continue;
          if (Touch(a, b, out Vector2 n, out _, out Vector2 p)) found.Add((a, b, n, p));
        }

      for (int k = 0; k < Iterations; k++)
        foreach (var f in found)
          if (!f.a.isTrigger && !f.b.isTrigger) Resolve(f.a, f.b);

      var before = s_Touching;
      s_Touching = new HashSet<(Collider2D, Collider2D)>();
      foreach (var (a, b, n, p) in found)
      {
        s_Touching.Add((a, b));
        bool again = before.Contains((a, b));
        // Triggers get only OnTriggerEnter2D. No OnTriggerStay2D, OnTriggerExit2D or
        // OnCollisionExit2D is ever sent, so pairs that stop touching go silent, while Unity sends
        // all of these messages.
        if (a.isTrigger || b.isTrigger)
        {
          if (again) continue;
          a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
          b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
          continue;
        }
        string message = again ? "OnCollisionStay2D" : "OnCollisionEnter2D";
        a.gameObject.SendMessage(message, Describe(b, p, -n), SendMessageOptions.DontRequireReceiver);
        b.gameObject.SendMessage(message, Describe(a, p, n), SendMessageOptions.DontRequireReceiver);
      }
    }

    static Collision2D Describe(Collider2D other, Vector2 point, Vector2 normal) => new Collision2D
    {
      gameObject = other.gameObject, transform = other.transform,
      contacts = new[] { new ContactPoint2D { point = point, normal = normal } }
    };

    // Whether a and b touch; n is the unit normal from a toward b, depth how far they overlap.
    static bool Touch(Collider2D a, Collider2D b, out Vector2 n, out float depth, out Vector2 point)
    {
      if (a is BoxCollider2D && b is CircleCollider2D)
      {
        bool t = Touch(b, a, out n, out depth, out point);
        n = -n;
        return t;
      }
      if (a is CircleCollider2D circle)
      {
        point = b.Closest(a.m_C, out float dist);
        depth = circle.m_R - dist;
        n = (dist < 0 ? a.m_C - point : point - a.m_C).normalized;
        if (n == Vector2.zero) n = (b.m_C - a.m_C).normalized;
        if (n == Vector2.zero) n = Vector2.up;
        return depth > -Margin;
      }
      // two boxes: the axis of least overlap
      Vector2 dc = b.m_C - a.m_C;
      depth = float.MaxValue;
      n = Vector2.up;
      foreach (Vector2 axis in new[] { a.m_U, a.m_V, b.m_U, b.m_V })
      {
        float along = Vector2.Dot(dc, axis), o = a.Extent(axis) + b.Extent(axis) - Math.Abs(along);
        if (o < depth) { depth = o; n = along < 0 ? -axis : axis; }
      }
      Vector2 sum = Vector2.zero;
      int count = 0;
      foreach (var (box, other) in new[] { ((BoxCollider2D)a, b), ((BoxCollider2D)b, a) })
        foreach (Vector2 corner in box.Corners())
        {
          other.Closest(corner, out float dist);
          if (dist < Margin) { sum += corner; count++; }
        }
      point = count > 0 ? sum / count : (a.m_C + b.m_C) / 2;
      return depth > -Margin;
    }

    // Pushes the non-kinematic bodies of a touching pair apart along the normal and drops their speed into it.
    static void Resolve(Collider2D a, Collider2D b)
    {
      Rigidbody2D ra = a.m_Body, rb = b.m_Body;
      float ia = ra == null ? 0 : ra.InverseMass, ib = rb == null ? 0 : rb.InverseMass, sum = ia + ib;
      if (sum == 0 || ra == rb) return;
      a.Pose();
      b.Pose();
      if (!Touch(a, b, out Vector2 n, out float depth, out _)) return;
      if (depth > 0)
      {
        if (ia > 0) ra.transform.position -= (Vector3)(n * (depth * ia / sum));
        if (ib > 0) rb.transform.position += (Vector3)(n * (depth * ib / sum));
      }
      Vector2 va = ra == null ? Vector2.zero : ra.Velocity, vb = rb == null ? Vector2.zero : rb.Velocity;
      float vn = Vector2.Dot(vb - va, n);
      if (vn >= 0) return;
      // Only the speed into the normal is removed, so there is no bounce and no friction along the
      // contact, whereas Unity's default physics material has some friction.
      if (ia > 0) ra.velocity += n * (vn * ia / sum);
      if (ib > 0) rb.velocity -= n * (vn * ib / sum);
    }

    public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = Mathf.Infinity, int layerMask = ~4)
    {
      Vector2 dir = direction.normalized;
      var hits = new List<RaycastHit2D>();
      foreach (Collider2D c in EngineHost.Live<Collider2D>())
      {
        if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
        c.Pose();
        float t = 0;
        Vector2 at = origin, p = c.Closest(at, out float dist);
        for (int i = 0; i < 64 && dist > radius + 1e-4f && dir != Vector2.zero; i++)
        {
          t += dist - radius;
          if (t > distance) break;
          at = origin + dir * t;
          p = c.Closest(at, out dist);
        }
        if (dist > radius + 1e-4f || t > distance) continue;
        Vector2 normal = (dist < 0 ? p - at : at - p).normalized;
        hits.Add(new RaycastHit2D
        {
          collider = c, rigidbody = c.GetComponentInParent<Rigidbody2D>(), transform = c.transform,
          point = p, normal = normal == Vector2.zero ? -dir : normal, centroid = at, distance = t
        });
      }
      hits.Sort((x, y) => x.distance.CompareTo(y.distance));
      return hits.ToArray();
    }
  }
}
