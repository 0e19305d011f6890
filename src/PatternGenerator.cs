/*
 * Spawns obstacle pattern prefabs at a fixed point above the top of the camera view while a game
 * runs. When a game starts it builds the pattern list from Resources: the default folder or the
 * challenge's folder, plus an extra folder named by the player cohort. It then spawns one pattern,
 * and Update spawns the next once the last has travelled down by its own height. Each choice is
 * limited to patterns whose score range contains the current score and weighted by their
 * probability. Outside challenges a coroutine also drops currency at random intervals. Save-me and
 * end phases stop both spawning and currency.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatternGenerator : SingletonMB<PatternGenerator>
{
	/// <summary>
	/// Values copied from each prefab's Pattern component so that selection needs no GetComponent
	/// calls.
	/// </summary>
	public struct InternalPattern
	{
		public int m_MinScore;
		public int m_MaxScore;
		public int m_Probability;
		public float m_Height;
		public GameObject m_Prefab;
	}

	private const string c_PatternPath	=  "Prefabs/Patterns/";

	private const string c_DefaultName	= "Default";

	public AnimationCurve m_GenRateCurve;
	public GameObject m_Currency;

	private Coroutine m_CurrencyCoroutine;

	/// <summary>
	/// Set through EnableGeneration; while false, neither Play nor Update spawns patterns.
	/// </summary>
	private bool m_GenerationEnabled = true;

	// Internals
	private bool m_IsPlaying;
	private float m_GenRate;

	private List<InternalPattern> m_Patterns;
	/// <summary>
	/// Reused weighted bag: each eligible pattern index appears once per point of probability.
	/// </summary>
	private List<int> m_ElligibleIndexes;

	private Vector3 m_PopPosition;
	/// <summary>
	/// The most recent spawn and its height decide when Update spawns the next one.
	/// </summary>
	private Transform m_LastPatternTr;
	private float m_LastOffsetY;
	private int m_LastBonusScore;

	private Player			m_Player;
	private GameManager		m_GameManager;

	private void Awake()
	{
		m_Player = Player.Instance;
		m_GameManager = GameManager.Instance;
		m_ElligibleIndexes = new List<int>();

		m_IsPlaying = false;

		m_GameManager.onPhaseChanged += OnPhaseChanged;
	}

	private void Load()
	{
		string tPatternDir = c_DefaultName;
		if(m_GameManager.isChallenge)
		{
			tPatternDir = m_GameManager.currentChallenge.m_PatternSet;
		}

		GameObject[] tPatternPrefabs = Resources.LoadAll<GameObject>(c_PatternPath + tPatternDir);
		m_Patterns = new List<InternalPattern>();
		for(int tI = 0; tI < tPatternPrefabs.Length; ++tI)
		{
			InternalPattern tPattern = new InternalPattern();
			tPattern.m_Prefab = tPatternPrefabs[tI];

			Pattern tPatternComponent = tPatternPrefabs[tI].GetComponent<Pattern>();
			tPattern.m_MinScore = tPatternComponent.m_MinScore;
			tPattern.m_MaxScore = tPatternComponent.m_MaxScore;
			tPattern.m_Probability = tPatternComponent.m_Probability;
			tPattern.m_Height = tPatternComponent.m_Height;

			m_Patterns.Add(tPattern);
		}

		// A cohort string containing "Pattern" is used as an extra folder, and its prefabs add to
		// the pool and its weights.
		string cohortPattern = VoodooSauce.GetPlayerCohort();
		if(!string.IsNullOrEmpty(cohortPattern) && cohortPattern.Contains("Pattern"))
		{
			tPatternPrefabs = Resources.LoadAll<GameObject>(c_PatternPath + cohortPattern);
			for(int tI = 0; tI < tPatternPrefabs.Length; ++tI)
			{
				InternalPattern tPattern = new InternalPattern();
				tPattern.m_Prefab = tPatternPrefabs[tI];

				Pattern tPatternComponent = tPatternPrefabs[tI].GetComponent<Pattern>();
				tPattern.m_MinScore = tPatternComponent.m_MinScore;
				tPattern.m_MaxScore = tPatternComponent.m_MaxScore;
				tPattern.m_Probability = tPatternComponent.m_Probability;
				tPattern.m_Height = tPatternComponent.m_Height;

				m_Patterns.Add(tPattern);
			}
		}
	}

	private void Start()
	{
		// Fixed spawn point above the camera's top edge, using the bounds MainCamera computed in
		// its Awake.
		m_PopPosition = new Vector3(0f, MainCamera.Instance.maxY + Constants.c_GenerationOffset);
	}

	private void OnPhaseChanged(GamePhase _GamePhase)
	{
		if(_GamePhase == GamePhase.GAME)
		{
			if(!m_GameManager.isChallenge)
			{
				m_CurrencyCoroutine = StartCoroutine(PopCurrencyCoroutine());
			}
			// Only a new game reloads the patterns; CONTINUE_GAME reuses the list already built.
			Load();
			Play();
		}
		else if(_GamePhase == GamePhase.CONTINUE_GAME)
		{
			if(!m_GameManager.isChallenge)
			{
				m_CurrencyCoroutine = StartCoroutine(PopCurrencyCoroutine());
			}
			Play();
		}
		else if(_GamePhase == GamePhase.SAVE_ME
			|| _GamePhase == GamePhase.NORMAL_END
			|| _GamePhase == GamePhase.CHALLENGE_END)
		{
			if(m_CurrencyCoroutine != null)
			{
				StopCoroutine(m_CurrencyCoroutine);
			}
			Stop();
		}
	}

	private void Play()
	{
		m_IsPlaying = true;

		if(m_GenerationEnabled)
			Generate();
	}

	private void Stop()
	{
		m_IsPlaying = false;
	}

	private void Update()
	{
		if(!m_IsPlaying) return;
		if(!m_GenerationEnabled) return;

		// The last pattern is out of view
		if(m_PopPosition.y - m_LastPatternTr.position.y > m_LastOffsetY) 
		{
			// A new pattern starts at the spawn point, so the difference begins at 0 and grows
			// only as the pattern moves down. With height 10 and spawn y 12, the next spawn comes
			// once the last pattern is below y 2.
			Generate();
		}
	}

	public void EnableGeneration(bool _Enabled)
	{
		m_GenerationEnabled = _Enabled;
	}

	private void Generate()
	{
		GameObject tPatternPrefab = null;
		float tHeight = 0f;
		int tScore = m_GameManager.score;

		m_ElligibleIndexes.Clear();
		for(int tI = 0; tI < m_Patterns.Count; ++tI)
		{
			// A bound of -1 means no limit on that side. With min 10 and max -1, a score of 5 is
			// skipped and a score of 20 is eligible.
			if((m_Patterns[tI].m_MinScore != -1 && tScore < m_Patterns[tI].m_MinScore) || (m_Patterns[tI].m_MaxScore != -1 && tScore > m_Patterns[tI].m_MaxScore))
			{
				continue;
			}
			// A probability of 0 or less leaves the pattern out. With A at 3 and B at 1 the bag is
			// [A,A,A,B], so A is chosen 75% of the time.
			for(int tK = 0; tK < m_Patterns[tI].m_Probability; ++tK)
			{
				m_ElligibleIndexes.Add(tI);
			}
		}

		if(m_ElligibleIndexes.Count == 0)
		{
			// Nothing spawns, and the previous pattern stays the one Update measures against.
			Debug.LogError("No elligible pattern !");
			return;
		}

		// The integer Random.Range excludes its upper bound, so every slot in the bag can be
		// picked.
		int tPatternIndex = m_ElligibleIndexes[Random.Range(0, m_ElligibleIndexes.Count)];
		tPatternPrefab = m_Patterns[tPatternIndex].m_Prefab;
		tHeight = m_Patterns[tPatternIndex].m_Height;

		GameObject tPattern = Instantiate(tPatternPrefab, m_PopPosition, Quaternion.identity) as GameObject;
		m_LastPatternTr = tPattern.transform;
		m_LastOffsetY = tHeight;
	}

	private IEnumerator PopCurrencyCoroutine()
	{
		while(true)
		{
			// Currency spawns at the same point as patterns, after a random wait between the two
			// constants, until the coroutine is stopped.
			yield return new WaitForSeconds(Random.Range(Constants.c_MinCurrencyTime, Constants.c_MaxCurrencyTime));
			Instantiate(m_Currency, m_PopPosition, Quaternion.identity);
		}
	}
}
