/*
 * Animates a floating score label and then destroys it. Start records the label's position, scale
 * and text colour, and a coroutine then drives scale, rise and fade from three curves over
 * m_Duration seconds. It also listens to the game manager's phase changes and destroys itself
 * early on the save-me and end phases. It unsubscribes when destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreEffect : MonoBehaviour
{
	#region Members

	/// <summary>
	/// Length of the animation in seconds. Each frame, normalised time advances by deltaTime
	/// divided by this value.
	/// </summary>
	public float m_Duration;
	public float m_YOffset;
	public AnimationCurve m_AlphaCurve;
	public AnimationCurve m_MovementCurve;
	public AnimationCurve m_ScaleCurve;

	private RectTransform m_Transform;
	private Text m_Text;

	private Vector3 m_PositionBuffer;
	private Vector3 m_ScaleBuffer;
	private Color m_ColorBuffer;

	#endregion

	#region Unity

	void Awake()
	{
		m_Transform = GetComponent<RectTransform>();
		m_Text = GetComponent<Text>();

		SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
	}

	void OnDestroy()
	{
		// The manager instance can be null during teardown, so the handler is removed only while
		// it still exists.
		if(SingletonMB<GameManager>.Instance != null)
		{
			SingletonMB<GameManager>.Instance.onPhaseChanged -= OnPhaseChanged;
		}
	}

	void OnPhaseChanged( GamePhase _Phase )
	{
		switch(_Phase)
		{
			case GamePhase.SAVE_ME:
			case GamePhase.NORMAL_END:
			case GamePhase.CHALLENGE_END:
				Destroy( gameObject );
				break;
		}
	}

	#endregion

	#region Public

	#endregion

	#region Private

	#endregion

	#region Operations

	void Start()
	{
		m_PositionBuffer = m_Transform.position;
		m_ScaleBuffer = m_Transform.localScale;
		m_ColorBuffer = m_Text.color;

		StartCoroutine( AnimateCoroutine() );
	}

	IEnumerator AnimateCoroutine()
	{
		float time = 0;

		float baseY = m_PositionBuffer.y;
		float destY = baseY + m_YOffset;

		float baseA = m_ColorBuffer.a;
		float destA = 0;

		while(time < 1)
		{
			// Normalised time can pass 1 on the last frame, so each curve is evaluated once
			// slightly past its end.
			time += Time.deltaTime / m_Duration;

			float alphaCurve = m_AlphaCurve.Evaluate(time);
			float movementCurve = m_MovementCurve.Evaluate(time);
			float scaleCurve = m_ScaleCurve.Evaluate(time);

			// Mathf.Lerp clamps its t, so scale curve values outside 0..1 give zero or full scale.
			m_Transform.localScale = m_ScaleBuffer * Mathf.Lerp(0, 1, scaleCurve);
			m_PositionBuffer.y = Mathf.Lerp(baseY, destY, movementCurve);
			// Alpha moves from the starting alpha toward zero as the alpha curve goes from 0 to 1.
			m_ColorBuffer.a = Mathf.Lerp(baseA, destA, alphaCurve);

			m_Transform.position = m_PositionBuffer;
			m_Text.color = m_ColorBuffer;

			yield return null;
		}

		Destroy(gameObject);
	}

	#endregion

	#region Callbacks

	#endregion
}
