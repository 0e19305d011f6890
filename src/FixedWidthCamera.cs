/*
 * Sets an orthographic camera's size from a fixed height, scaled by the ratio of a 9:16 aspect to
 * the screen's actual aspect.
 */
using UnityEngine;

public class FixedWidthCamera : MonoBehaviour 
{
	#region Members

	public float m_CameraHeight = 5.33f;

	private const float c_DesiredAspectRatio = 0.5625f;

	private Camera m_Camera;

	#endregion

	#region Unity

	void Awake()
	{
		Refresh();
	}

	#endregion

	#region Public

	public void Refresh()
	{
		if(m_Camera == null)
		{
			m_Camera = GetComponent<Camera>();
		}

		float currentAspectRatio = m_Camera.aspect;
		// On a 0.5 aspect screen, scale is 0.5625 / 0.5 = 1.125, so a height of 5.33 gives a size
		// of about 6.0.
		float scale = c_DesiredAspectRatio / currentAspectRatio;
		m_Camera.orthographicSize = m_CameraHeight * scale;
	}

	#endregion
}
