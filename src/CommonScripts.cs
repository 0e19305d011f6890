/*
 * Loads the ball demo or haptic demo scene by name, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CommonScripts : MonoBehaviour
{

    public void doLoadBallDemoScene()
    {
        SceneManager.LoadScene("BallDemo");

    }
    public void doLoadHapticDemoScene()
    {
        SceneManager.LoadScene("HapticDemo");
    }
}
