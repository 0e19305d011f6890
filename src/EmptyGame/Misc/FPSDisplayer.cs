using UnityEngine;

namespace EmptyGame.Misc
{
    /// <summary>
    /// Draws the frame time and frame rate in the bottom-right corner of the screen.
    /// </summary>
    public class FPSDisplayer : MonoBehaviour
    {
        float deltaTime = 0.0f;

        void Update()
        {
            // This is a smoothed average: each frame moves it 10% toward the latest unscaled
            // delta, so time scale does not affect it.
            deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        }

        void OnGUI()
        {
            int w = Screen.width;
			int h = Screen.height;

			GUIStyle style = new GUIStyle();

			Rect rect = new Rect(w * (-0.02f), h * 0.96f, w, h * 0.02f);
			style.alignment = TextAnchor.LowerRight;
			// The font is 2% of screen height using integer division, so a height of 1080 gives
			// 21.
			style.fontSize = h * 2 / 100;
			style.normal.textColor = Color.white;
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			// At a smoothed 0.0167 s this prints "16.7 ms (60 fps)".
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label(rect, text, style);
        }
    }
}
