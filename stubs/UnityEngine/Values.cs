// Stand-in for the Unity engine: the plain value types Rect, AnimationCurve, Keyframe and LayerMask.
namespace UnityEngine
{
  public struct Rect
  {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public struct Keyframe
  {
    public float time, value;
    public Keyframe(float time, float value) { this.time = time; this.value = value; }
  }

  // Linear between keys (sorted by time), held at the first and last key outside them.
  public class AnimationCurve
  {
    public Keyframe[] keys;
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

    public float Evaluate(float time)
    {
      if (keys == null || keys.Length == 0) return 0;
      if (time <= keys[0].time) return keys[0].value;
      for (int i = 1; i < keys.Length; i++)
        if (time < keys[i].time)
        {
          Keyframe a = keys[i - 1], b = keys[i];
          return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }
      return keys[keys.Length - 1].value;
    }
  }

  public struct LayerMask
  {
    public static int NameToLayer(string layerName)
    {
      switch (layerName)
      {
        case "Default": return 0;
        case "Player": return 8;
        default: return -1;
      }
    }
  }
}
