/*
 * Checks every AchievementData asset found under Resources/Data/Achievements for unlocks. On the
 * GAME phase it starts a timer that re-checks flagged achievements about every half second. On
 * either end phase it stops the timer, checks all remaining achievements and then calls
 * SkinManager.CheckRewards. Each newly met achievement shows its unlocked text through ScoreView
 * and is recorded in SaveManager under its save id.
 */
using UnityEngine;

public class AchievementManager : SingletonMB<AchievementManager>
{
	private const string c_AchievementPath = "Data/Achievements";
	private const float c_EvaluationRate = 0.5f;

	private AchievementData[] m_Achievements;

	private GameManager m_GameManager;
	private SaveManager m_SaveManager;
	private SkinManager m_SkinManager;
	private ScoreView m_ScoreView;
	private LocalizationManager m_LocalizationManager;
	private bool m_GameEval;
	private float m_Time;

	void Awake()
	{
		// The assets are loaded once here, so assets added later are not picked up.
		m_Achievements = Resources.LoadAll<AchievementData>(c_AchievementPath);

		m_GameManager = SingletonMB<GameManager>.Instance;
		m_SaveManager = SingletonMB<SaveManager>.Instance;
		m_SkinManager = SingletonMB<SkinManager>.Instance;
		m_ScoreView = SingletonMB<ScoreView>.Instance;
		m_LocalizationManager = SingletonMB<LocalizationManager>.Instance;
		m_GameEval = false;

		m_GameManager.onPhaseChanged += OnPhaseChanged;
	}

	void Update()
	{
		// The test is strictly greater, so if GAME starts at t=10 the first check runs on the
		// first frame past 10.5.
		if(m_GameEval && Time.time - m_Time > c_EvaluationRate)
		{
			m_Time = Time.time;
			Evaluate(true);
		}
	}

	void OnPhaseChanged(GamePhase _GamePhase)
	{
		if(_GamePhase == GamePhase.GAME)
		{
			m_GameEval = true;
			m_Time = Time.time;
		}
		else if(_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
		{
			m_GameEval = false;
			Evaluate(false);

			// Finish up achievement part by giving skins (do it here to avoid mid-game skin giving)
			m_SkinManager.CheckRewards();
		}
	}

	/// <summary>
	/// Achievements whose save id HasPassedChallenge already reports are skipped. With
	/// _DuringGameplay true, only those with m_CheckDuringGameplay are tested.
	/// </summary>
	public void Evaluate(bool _DuringGameplay)
	{
		for(int i = 0; i < m_Achievements.Length; ++i)
		{
			var achievementData = m_Achievements[i];
			if(!m_SaveManager.HasPassedChallenge(achievementData.m_SaveId))
			{
				if(_DuringGameplay && !achievementData.m_CheckDuringGameplay)
				{
					continue;
				}

				if(achievementData.IsAchievementDone())
				{
					// The message is queued before the save call, so each unlock is announced in
					// the same pass that records it.
					m_ScoreView.QueueBonusText(achievementData.GetUnlockedMessage());
					m_SaveManager.CompleteAchievement(achievementData.m_SaveId);
				}
			}
		}
	}
}
