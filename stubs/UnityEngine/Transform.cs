// Stand-in for the Unity engine: Transform and RectTransform (the hierarchy; world values follow the parent).
using System.Collections.Generic;

namespace UnityEngine
{
  public class Transform : Component
  {
    internal Vector3 m_LocalPosition;
    internal Quaternion m_LocalRotation = Quaternion.identity;
    internal Vector3 m_LocalScale = Vector3.one;
    internal Transform m_Parent;
    internal List<Transform> m_Children = new List<Transform>();

    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
    public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

    public Vector3 position
    {
      get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
      set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
      get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
      set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
    }
    public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

    public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
    public Vector3 InverseTransformPoint(Vector3 p)
    {
      return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
    }

    // Component by component, 0 where the divisor is 0.
    static Vector3 Divide(Vector3 a, Vector3 b)
      => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    public void Rotate(Vector3 axis, float angle) => m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);

    public Transform parent { get => m_Parent; set => SetParent(value, true); }
    public Transform root => m_Parent == null ? this : m_Parent.root;
    public int childCount => m_Children.Count;
    public Transform GetChild(int index) => m_Children[index];

    // Find by child name, or by a path of names "A/B".
    public Transform Find(string path)
    {
      Transform t = this;
      foreach (string part in path.Split('/'))
      {
        Transform next = null;
        foreach (Transform c in t.m_Children) if (c.name == part && !c.m_Destroyed) { next = c; break; }
        if (next == null) return null;
        t = next;
      }
      return t;
    }

    public void SetParent(Transform p, bool worldPositionStays)
    {
      if (p == m_Parent) return;
      Vector3 pos = position, scale = lossyScale;
      Quaternion rot = rotation;
      m_Parent?.m_Children.Remove(this);
      m_Parent = p;
      p?.m_Children.Add(this);
      if (worldPositionStays)
      {
        position = pos; rotation = rot;
        m_LocalScale = Divide(scale, p == null ? Vector3.one : p.lossyScale);
      }
      EngineHost.Refresh(m_GameObject);
    }

    internal void ReplaceByRect()
    {
      var r = new RectTransform { m_GameObject = m_GameObject, m_Parent = m_Parent, m_Children = m_Children,
        m_LocalPosition = m_LocalPosition, m_LocalRotation = m_LocalRotation, m_LocalScale = m_LocalScale };
      if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = r;
      foreach (Transform c in m_Children) c.m_Parent = r;
      m_GameObject.m_Components[0] = r;
      m_GameObject.m_Transform = r;
      m_Destroyed = true;
    }
  }

  public sealed class RectTransform : Transform
  {
    public Vector2 sizeDelta;
    // Anchors at the parent's centre: the anchored position is the local position.
    public Vector2 anchoredPosition
    {
      get => m_LocalPosition;
      set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
    }
  }
}
