// Stand-in for the Unity engine: immediate-mode GUI; GUI.Label hands its text to EngineHost's label list.
namespace UnityEngine
{
  public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

  public class GUIStyleState
  {
    public Color textColor;
  }

  public class GUIStyle
  {
    public TextAnchor alignment;
    public int fontSize;
    public GUIStyleState normal = new GUIStyleState();
  }

  public static class GUI
  {
    public static void Label(Rect position, string text, GUIStyle style) => EngineHost.AddGuiLabel(text);
  }
}
