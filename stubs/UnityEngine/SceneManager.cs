// Stand-in for the Unity engine: SceneManager (scenes that EngineHost registers; loads done at the next frame).
namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    public static int sceneCount => 1;
    public static void LoadScene(int sceneBuildIndex) => EngineHost.s_PendingLoad = sceneBuildIndex;
    public static void LoadScene(string sceneName) => EngineHost.s_PendingLoad = EngineHost.SceneIndex(sceneName);
  }
}
