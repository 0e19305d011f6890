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

	/// <summary>
	/// The sprite stays hidden until Play is called.
	/// </summary>
	void Awake()
	{
		this.m_Transform = this.transform;
		this.m_ColorBuffer = Color.white;
		this.m_Renderer = this.GetComponent<SpriteRenderer>();
		this.m_Renderer.enabled = false;
	}

	void Update()
	{
		// Before Play, m_Time is 0, so delta is the game time and the object may be destroyed
		// immediately.
		float delta = Time.time - this.m_Time;

		if(delta < this.m_Duration)
		{
			float ratio = delta / this.m_Duration;

			float curveRatio = this.m_Curve.Evaluate(ratio);
			// Sets the sprite size, so the renderer must use sliced or tiled draw mode for this to
			// change anything.
			this.m_Renderer.size = Vector2.Lerp(this.m_StartScale, this.m_EndScale, curveRatio);
			
			// The sprite fades out as the curve goes from 0 to 1.
			this.m_ColorBuffer.a = Mathf.Lerp(1f, 0f, curveRatio);
			this.m_Renderer.color = this.m_ColorBuffer;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// _Percent picks the end size between min and max, e.g. 0.5 gives their midpoint.
	/// </summary>
	public void Play(float _Percent)
	{
		this.m_Time = Time.time;
		this.m_ColorBuffer.a = 1;
		this.m_Renderer.color = this.m_ColorBuffer;
		this.m_Renderer.size = this.m_StartScale;
		this.m_Renderer.enabled = true;
		this.m_EndScale = Vector2.Lerp(this.m_MinEndScale, this.m_MaxEndScale, _Percent);
	}
}
