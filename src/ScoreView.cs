/*
 * Runs the score HUD as a scene singleton. It shows the score or remaining time, the best score, a
 * stacking counter with a pulse, and bonus messages queued and shown one at a time. It also spawns
 * floating score effects at world positions. Awake caches the managers and the parent canvas, and
 * phase changes from the game manager stop the animations and hide elements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreView : SingletonMB<ScoreView> 
{
	#region Members

	public Text m_Text;
	public Text m_BestScoreTitle;
	public Text m_BestScore;
	public RectTransform m_StackContainer;
	public Text m_Stacking;
	public Text m_Bonus;
	public GameObject m_ScoreEffect;

	public AnimationCurve m_StackCurve;

	/// <summary>
	/// Pending bonus strings. m_IsDisplayingBonus is true while DisplayBonus is draining this
	/// queue, which keeps it to one running coroutine.
	/// </summary>
	private Queue m_BonusQueue;
	private bool m_IsDisplayingBonus;
	/// <summary>
	/// Starts white. Only its alpha is changed, to fade the bonus text.
	/// </summary>
	private Color m_ColorBuffer;
	private Coroutine m_StackCoroutine;

	private Canvas m_Canvas;
	private GameManager m_GameManager;
	private MainCamera m_MainCamera;
	private SoundManager m_SoundManager;

	private Camera m_Camera;
	private RectTransform m_CanvasTr;

	/// <summary>
	/// Set in Awake to 0.1..0.9 on both axes, so score effects stay away from the screen edges.
	/// </summary>
	private Vector2 m_UILimits;

	#endregion

	#region Unity

	void Awake()
	{
		m_BonusQueue = new Queue();
		m_IsDisplayingBonus = false;
		m_ColorBuffer = Color.white;
		
		// The view must sit directly under a Canvas object.
		m_Canvas = transform.parent.GetComponent<Canvas>();
		m_CanvasTr = m_Canvas.GetComponent<RectTransform>();

		m_GameManager = SingletonMB<GameManager>.Instance;
		m_MainCamera = SingletonMB<MainCamera>.Instance;
		m_SoundManager = SingletonMB<SoundManager>.Instance;

		m_Camera = m_MainCamera.GetComponent<Camera>();

		m_UILimits = new Vector2( 0.1f, 0.9f );

		m_GameManager.onPhaseChanged += OnPhaseChanged;
	}

	#endregion

	#region Public

	public void SetScore( int _Score )
	{
		m_Text.text = _Score.ToString();

		// A score of zero does not show the label. The label is hidden on the menu phases.
		if(_Score > 0)
		{
			m_Text.enabled = true;
		}
	}

	public void SetRemainingTime( float _Elapsed, float _Total )
	{
		float timeLeft = _Total - _Elapsed;

		if (timeLeft <= 0)
		{
			m_Text.text = "0.0";
		}
		else
		{
			// The "#.#" format keeps one decimal and drops a leading zero. For example, 12.34
			// shows as "12.3" and 0.46 as ".5".
			m_Text.text = timeLeft.ToString("#.#");
		}

		m_Text.enabled = true;
	}

	public void SetBestScore( int _BestScore )
	{
		m_BestScore.text = _BestScore.ToString();
	}

	public void EnableStack( bool _Enable )
	{
		m_Stacking.enabled = _Enable;
	}

	public void SetStack( int _Stack )
	{
		m_Stacking.text = "Stacking " + _Stack + "!";
		// The second argument grows by 0.1 per stack level, for example 1.3 at stack 3.
		m_SoundManager.PlayOneShot( "Stack", 1 + _Stack * 0.1f, 0.5f );

		// Stopping the earlier pulse keeps two coroutines from writing the container scale at
		// once.
		if(m_StackCoroutine != null)
		{
			StopCoroutine( m_StackCoroutine );
		}

		m_StackCoroutine = StartCoroutine( AnimateStack() );
	}

	public void QueueBonusText( string _Text )
	{
		m_BonusQueue.Enqueue( _Text );

		// While a display is running, the new text just waits in the queue, and the running loop
		// picks it up.
		if(m_IsDisplayingBonus)
		{
			return;
		}
		
		m_IsDisplayingBonus = true;
	
		StartCoroutine( DisplayBonus() );
	}

	public void CreateScoreEffect( Vector3 _WorldPos )
	{
		// Challenges that hide scoring spawn no effect.
		if(m_GameManager.isChallenge && !m_GameManager.currentChallenge.m_DisplayScore)
		{
			return;
		}

		GameObject scoreEffect = Instantiate( m_ScoreEffect, m_CanvasTr );
		RectTransform rt = scoreEffect.GetComponent<RectTransform>();
		
		rt.anchoredPosition = GameplayUtils.WorldToUIPosition( m_CanvasTr, m_Camera, _WorldPos, m_UILimits, m_UILimits );

	}

	#endregion

	#region Operations

	void Start()
	{
		EnableStack( false );
	}

	IEnumerator AnimateStack()
	{
		float time = 0;

		while(time < 1)
		{
			// Each half of the pulse lasts 0.05 seconds, growing the scale to 1.1 and then back to
			// 1.
			time += Time.deltaTime / 0.05f;
			m_StackContainer.localScale = Vector3.one * Mathf.Lerp( 1, 1.1f, m_StackCurve.Evaluate( time ) );

			yield return null;
		}

		time = 0;

		while(time < 1)
		{
			time += Time.deltaTime / 0.05f;
			m_StackContainer.localScale = Vector3.one * Mathf.Lerp( 1.1f, 1, m_StackCurve.Evaluate( time ) );

			yield return null;
		}

	}

	/// <summary>
	/// Each message fades in over 0.2 s, holds for 0.5 s, then fades out over 0.2 s. The loop
	/// continues while more messages were queued in the meantime and clears the flag only once the
	/// queue is empty.
	/// </summary>
	IEnumerator DisplayBonus()
	{
		do
		{
			string message = m_BonusQueue.Dequeue() as string;
			m_Bonus.text = message;

			m_ColorBuffer.a = 0;
			m_Bonus.color = m_ColorBuffer;

			m_Bonus.enabled = true;

			float time = 0;

			while(time < 1)
			{
				time += Time.deltaTime / 0.2f;
				m_ColorBuffer.a = Mathf.Lerp( 0, 1, time );
				m_Bonus.color = m_ColorBuffer;

				yield return null;
			}

			yield return new WaitForSeconds( 0.5f );

			time = 0;

			while(time < 1)
			{
				time += Time.deltaTime / 0.2f;
				m_ColorBuffer.a = Mathf.Lerp( 1, 0, time );
				m_Bonus.color = m_ColorBuffer;

				yield return null;
			}

			m_ColorBuffer.a = 0;
			m_Bonus.color = m_ColorBuffer;

			m_Bonus.enabled = false;

		} while(m_BonusQueue.Count > 0);

		m_IsDisplayingBonus = false;
	}

	#endregion

	#region Callbacks

	void OnPhaseChanged( GamePhase _GamePhase )
	{
		if(_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
		{
			// Stopping the coroutines aborts DisplayBonus before it resets its flag, so the flag
			// is cleared here. Otherwise later bonus text would be queued but never shown.
			StopAllCoroutines();
			m_IsDisplayingBonus = false;
		}
		// Bonus and stacking texts are hidden on every phase change.
		m_Bonus.enabled = false;
		m_Stacking.enabled = false;

		if(_GamePhase == GamePhase.MAIN_MENU || _GamePhase == GamePhase.CHALLENGE_MENU)
		{
			m_Text.enabled = false;
			
		}

		// The best score shows only if one has been saved and the phase is the main menu or a
		// normal end.
		bool showBestScore = PlayerPrefs.HasKey( Constants.c_BestScoreSave ) && ( _GamePhase == GamePhase.MAIN_MENU || _GamePhase == GamePhase.NORMAL_END );
		m_BestScore.enabled = showBestScore;
		m_BestScoreTitle.enabled = showBestScore;
	}

	#endregion
}
