// Stand-in for the Unity engine: Time (simulated, advanced by EngineHost's frames).
namespace UnityEngine
{
  public static class Time
  {
    internal static double s_Time, s_Unscaled, s_Fixed;
    internal static bool s_InFixed;
    public static float time => (float)(s_InFixed ? s_Fixed : s_Time);
    public static float unscaledTime => (float)s_Unscaled;
    internal static float s_Delta;
    public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
    public static float unscaledDeltaTime { get; internal set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1;
    public static int frameCount { get; internal set; }
  }
}
