/*
 * When its scene is the only one loaded, replaces it with the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EmptyGame.Misc
{
    public class Preload : MonoBehaviour
    {
        void Awake()
        {
            // If other scenes are already loaded, nothing is loaded.
            if (SceneManager.sceneCount == 1)
            {
                SceneManager.LoadScene(1);
            }
        }
    }
}
