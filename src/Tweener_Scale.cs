using UnityEngine;

/// <summary>
/// Pulses its object's scale from Play() until Stop(), which puts the scale back.
/// </summary>
public class Tweener_Scale : MonoBehaviour
{
	private bool m_IsPlaying;
	private Vector3 m_BaseScale;

	void Update()
	{
		if(m_IsPlaying)
		{
			transform.localScale = m_BaseScale * (1f + 0.1f * Mathf.Abs(Mathf.Sin(Time.time * 4f)));
		}
	}

	public void Play()
	{
		if(!m_IsPlaying)
		{
			m_IsPlaying = true;
			m_BaseScale = transform.localScale;
		}
	}

	public void Stop()
	{
		if(m_IsPlaying)
		{
			m_IsPlaying = false;
			transform.localScale = m_BaseScale;
		}
	}
}
