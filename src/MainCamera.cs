/*
 * Owns the camera's world-space view bounds and the animated two-colour background. Awake converts
 * the viewport corners to world coordinates once, and the min/max properties expose them.
 * Background data is loaded from Resources by name: the default at start, a challenge's set when a
 * challenge game begins, and the default again at a challenge end. During a game, one coroutine
 * cycles through the colour pairs and another enables rain after a second; every other phase stops
 * both and hides the rain.
 */
using UnityEngine;
using System.Collections;

public class MainCamera : SingletonMB<MainCamera>
{
	/// <summary>
	/// Folder under Resources; the background name is appended to it.
	/// </summary>
	private const string c_BackgroundPath	= "Data/Backgrounds/";

	private const string c_DefaultName		= "Default";

	public MeshRenderer	m_Background;

	public GameObject	m_Rain;

	public GameObject	m_RiseUpBackground;
	public Color		m_TopFeverColor;
	public Color		m_BottomFeverColor;

	// Internals
	private BackgroundData	m_BackgroundData;
	/// <summary>
	/// Index of the current colour pair in both lists; m_NextColorIndex is the pair being blended
	/// toward.
	/// </summary>
	private int				m_ColorIndex;
	private int				m_NextColorIndex;

	private Coroutine		m_RainCoroutine;
	private Coroutine		m_BackgroundCoroutine;

	private float			m_Time;
	private float			m_MinX;
	private float			m_MaxX;
	private float			m_MinY;
	private float			m_MaxY;

	private Camera			m_Camera;
	private Transform		m_Transform;
	private CameraShake		m_Shaker;
	private GameManager		m_GameManager;
	private Player m_Player;
	private Vector3			m_PosBuffer;

	/// <summary>
	/// World-space edges of the view, as computed by RefreshCoords in Awake.
	/// </summary>
	public float	minX { get { return m_MinX; }}
	public float	maxX { get { return m_MaxX; }}
	public float	minY { get { return m_MinY; }}
	public float	maxY { get { return m_MaxY; }}

	private void Awake()
	{
		m_Camera = GetComponent<Camera>();
		m_Transform = transform;
		m_Shaker = GetComponent<CameraShake>();
		m_GameManager = GameManager.Instance;
		m_Player = Player.Instance;

		m_PosBuffer = Vector3.zero;

		RefreshCoords();

		m_GameManager.onPhaseChanged += OnPhaseChanged;
	}

	private void Start()
	{
		m_RiseUpBackground.SetActive(false);
		m_Background.gameObject.SetActive(true);

		Load(c_DefaultName);
	}

	private void Load(string _BgName)
	{
		m_BackgroundData = Resources.Load<BackgroundData>(c_BackgroundPath + _BgName);

		// With 4 colours and a random start of 3, the next index 4 wraps to 0.
		m_ColorIndex = Random.Range(0, m_BackgroundData.m_FirstColors.Count);
		m_NextColorIndex = m_ColorIndex + 1;
		if(m_NextColorIndex >= m_BackgroundData.m_SecondColors.Count)
		{
			m_NextColorIndex = 0;
		}

		// Both shader colours use the same index, so the first and second lists are read as
		// parallel pairs.
		m_Background.material.SetColor("_FirstColor", m_BackgroundData.m_FirstColors[m_ColorIndex]);
		m_Background.material.SetColor("_SecondColor", m_BackgroundData.m_SecondColors[m_ColorIndex]);
	}

	private void OnDestroy()
	{
		if(m_GameManager != null)
		{
			m_GameManager.onPhaseChanged -= OnPhaseChanged;
		}
	}

	private void OnPhaseChanged(GamePhase _GamePhase)
	{
		if(_GamePhase == GamePhase.GAME)
		{
			// A non-challenge game keeps whatever background is already loaded.
			if(m_GameManager.isChallenge)
			{
				Load(m_GameManager.currentChallenge.m_BackgroundSet);
			}
		}
		else if(_GamePhase == GamePhase.CHALLENGE_END)
		{
			Load(c_DefaultName);
		}

		if(_GamePhase == GamePhase.GAME)
		{
			// Each game start launches new coroutines, and any other phase stops the ones stored
			// here.
			m_RainCoroutine = StartCoroutine(RainCoroutine());
			m_BackgroundCoroutine = StartCoroutine(BackgroundCoroutine());
		}
		else
		{
			if(m_BackgroundCoroutine != null)
			{
				StopCoroutine(m_BackgroundCoroutine);
			}
			if(m_RainCoroutine != null)
			{
				StopCoroutine(m_RainCoroutine);
			}
			m_Rain.SetActive(false);
		}
	}

	private IEnumerator RainCoroutine()
	{
		yield return new WaitForSeconds(1f);
		m_Rain.SetActive(true);
	}

	private IEnumerator BackgroundCoroutine()
	{
		while(true)
		{
			// Holds the current pair for m_ChangeRate seconds, then blends to the next over
			// m_TransitionDuration seconds.
			yield return new WaitForSeconds(m_BackgroundData.m_ChangeRate);

			float tTime = 0f;
			while(tTime < 1f)
			{
				// With a 2 s transition and 0.02 s frames, tTime rises 0.01 per frame, so the
				// blend takes about 100 frames.
				tTime += Time.deltaTime / m_BackgroundData.m_TransitionDuration;
				m_Background.material.SetColor("_FirstColor", Color.Lerp(m_BackgroundData.m_FirstColors[m_ColorIndex], m_BackgroundData.m_FirstColors[m_NextColorIndex], tTime));
				m_Background.material.SetColor("_SecondColor", Color.Lerp(m_BackgroundData.m_SecondColors[m_ColorIndex], m_BackgroundData.m_SecondColors[m_NextColorIndex], tTime));
				yield return null;
			}

			// With 3 pairs the cycle runs 0→1 (next 2), 1→2 (next 0), then 2 wraps to 0 (next 1).
			m_ColorIndex++;
			if(m_ColorIndex >= m_BackgroundData.m_FirstColors.Count)
			{
				m_ColorIndex = 0;
				m_NextColorIndex = 1;
			}
			else if(m_ColorIndex + 1 >= m_BackgroundData.m_FirstColors.Count)
			{
				m_NextColorIndex = 0;
			}
			else
			{
				m_NextColorIndex++;
			}
		}
	}

	private void RefreshCoords()
	{
		// Viewport (0,0) is the bottom-left corner and (1,1) the top-right, giving the min and max
		// world coordinates.
		m_PosBuffer.Set(0f, 0f, 0f);
		m_PosBuffer = m_Camera.ViewportToWorldPoint(m_PosBuffer);
		m_MinX = m_PosBuffer.x;
		m_MinY = m_PosBuffer.y;

		m_PosBuffer.Set(1f, 1f, 0f);
		m_PosBuffer = m_Camera.ViewportToWorldPoint(m_PosBuffer);
		m_MaxX = m_PosBuffer.x;
		m_MaxY = m_PosBuffer.y;
	}
}
