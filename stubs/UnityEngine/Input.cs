// Stand-in for the Unity engine: Input (the finger that EngineHost.SetFinger sets, as mouse button 0).
namespace UnityEngine
{
  public static class Input
  {
    internal static bool s_Down, s_PendingDown, s_PendingUp, s_DownEdge, s_UpEdge;
    internal static Vector3 s_Pos, s_PendingPos;
    public static Vector3 mousePosition => s_Pos;
    public static bool GetMouseButtonDown(int button) => button == 0 && s_DownEdge;
    public static bool GetMouseButtonUp(int button) => button == 0 && s_UpEdge;

    internal static void Set(bool down, Vector3 pos)
    {
      s_PendingPos = pos;
      if (down && !s_Down) s_PendingDown = true;
      if (!down && s_Down) s_PendingUp = true;
      s_Down = down;
    }
    // At the start of a frame: the changes since the last frame become this frame's edges.
    internal static void NextFrame()
    {
      s_Pos = s_PendingPos;
      s_DownEdge = s_PendingDown; s_UpEdge = s_PendingUp;
      s_PendingDown = s_PendingUp = false;
    }
    internal static void Reset()
    {
      s_Down = s_PendingDown = s_PendingUp = s_DownEdge = s_UpEdge = false;
      s_Pos = s_PendingPos = Vector3.zero;
    }
  }
}
