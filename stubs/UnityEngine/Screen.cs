// Stand-in for the Unity engine: the screen, a fixed 1080 x 1920 portrait.
namespace UnityEngine
{
  public static class Screen
  {
    public static int width => 1080;
    public static int height => 1920;
  }
}
