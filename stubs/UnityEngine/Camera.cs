// Stand-in for the Unity engine: the orthographic Camera and its point conversions (the camera's rotation is ignored).
namespace UnityEngine
{
  [System.Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

  public class Camera : Behaviour
  {
    public bool orthographic = true;
    public float orthographicSize = 5;
    public DepthTextureMode depthTextureMode;
    public float aspect => (float)Screen.width / Screen.height;

    public static Camera main
    {
      get
      {
        foreach (Camera c in EngineHost.Live<Camera>())
          if (c.enabled && c.CompareTag("MainCamera")) return c;
        return null;
      }
    }

    /// <summary>
    /// Uses the orthographic formula even when orthographic is false, where Unity projects in
    /// perspective.
    /// </summary>
    public Vector3 ViewportToWorldPoint(Vector3 v)
    {
      Vector3 p = transform.position;
      return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
    }

    public Vector3 WorldToViewportPoint(Vector3 w)
    {
      Vector3 p = transform.position;
      return new Vector3((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));

    public Vector3 WorldToScreenPoint(Vector3 w)
    {
      Vector3 v = WorldToViewportPoint(w);
      return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
    }
  }
}
