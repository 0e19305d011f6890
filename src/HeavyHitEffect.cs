/*
 * One-shot sprite effect that stays hidden after Awake until Play shows it. Over m_Duration it
 * resizes from m_StartScale toward an end size and fades out along m_Curve, then destroys itself.
 */
using UnityEngine;

public class HeavyHitEffect : MonoBehaviour 
{
	public float m_Duration;

	public AnimationCurve m_Curve;

	public Vector2 m_StartScale;

	public Vector2 m_MinEndScale;

	public Vector2 m_MaxEndScale;

	private Transform m_Transform;

	private Vector2 m_EndScale;

	private SpriteRenderer m_Renderer;

	private Color m_ColorBuffer;

	private float m_Time;

	void Awake()
	{
		m_Transform = transform;
		m_ColorBuffer = Color.white;
		m_Renderer = GetComponent<SpriteRenderer>();
		m_Renderer.enabled = false;
	}

	void Update()
	{
		// Play should be called right after spawning. Until then m_Time is 0, and the object is
		// destroyed once Time.time passes m_Duration.
		float delta = Time.time - m_Time;

		if(delta < m_Duration)
		{
			float ratio = delta / m_Duration;

			float curveRatio = m_Curve.Evaluate(ratio);
			m_Renderer.size = Vector2.Lerp(m_StartScale, m_EndScale, curveRatio);
			
			// Alpha falls as the curve rises, so a curve value of 0.25 gives an alpha of 0.75.
			m_ColorBuffer.a = Mathf.Lerp(1f, 0f, curveRatio);
			m_Renderer.color = m_ColorBuffer;
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	public void Play(float _Percent)
	{
		m_Time = Time.time;
		m_ColorBuffer.a = 1;
		m_Renderer.color = m_ColorBuffer;
		m_Renderer.size = m_StartScale;
		m_Renderer.enabled = true;
		// Vector2.Lerp clamps _Percent to 0..1; with min (1,1), max (3,3) and 0.5, the end size is
		// (2,2).
		m_EndScale = Vector2.Lerp(m_MinEndScale, m_MaxEndScale, _Percent);
	}
}
