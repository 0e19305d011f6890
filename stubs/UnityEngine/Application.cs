// Stand-in for the Unity engine: Application.
namespace UnityEngine
{
  public static class Application
  {
    public static int targetFrameRate { get; set; } = -1;
  }
}
