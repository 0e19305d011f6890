// Stand-in for the Unity engine: renderers, Material, Sprite and TextMesh (no picture is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
  public class Material : Object
  {
    internal Renderer m_Owner;
    Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
    public Material(string name) { this.name = name; }
    public Material(Material source) { name = source.name + " (Instance)"; m_Colors = new Dictionary<string, Color>(source.m_Colors); }
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public void SetColor(string name, Color value) => m_Colors[name] = value;
    public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : default;
  }

  public class Sprite : Object
  {
    public Sprite(string name) { this.name = name; }
  }

  public class Renderer : Component
  {
    public bool enabled = true;
    public Material sharedMaterial;

    // The first get makes this renderer's own copy of the shared material, as Unity does.
    public Material material
    {
      get
      {
        if (sharedMaterial == null || sharedMaterial.m_Owner != this)
          sharedMaterial = new Material(sharedMaterial ?? new Material("Default")) { m_Owner = this };
        return sharedMaterial;
      }
      set => sharedMaterial = value;
    }
  }

  public class MeshRenderer : Renderer { }

  public class SpriteRenderer : Renderer
  {
    public Sprite sprite;
    public Color color = Color.white;
    public Vector2 size = Vector2.one;
  }

  public class LineRenderer : Renderer
  {
    /// <summary>
    /// A new line here has no points, whereas a new LineRenderer in Unity starts with two.
    /// </summary>
    Vector3[] m_Positions = new Vector3[0];
    public Color startColor = Color.white, endColor = Color.white;
    public int positionCount { get => m_Positions.Length; set => System.Array.Resize(ref m_Positions, value); }
    public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
  }

  public class TextMesh : Component
  {
    public string text = "";
  }
}
