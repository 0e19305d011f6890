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
		// Loads every AchievementData under Resources/Data/Achievements.
		this.m_Achievements = Resources.LoadAll<AchievementData>(c_AchievementPath);

		this.m_GameManager = SingletonMB<GameManager>.Instance;
		this.m_SaveManager = SingletonMB<SaveManager>.Instance;
		this.m_SkinManager = SingletonMB<SkinManager>.Instance;
		this.m_ScoreView = SingletonMB<ScoreView>.Instance;
		this.m_LocalizationManager = SingletonMB<LocalizationManager>.Instance;
		this.m_GameEval = false;

		// Subscribes without unsubscribing, so GameManager keeps this handler.
		this.m_GameManager.onPhaseChanged += this.OnPhaseChanged;
	}

	void Update()
	{
		// During a game, achievements are checked at most once every 0.5 seconds.
		if(this.m_GameEval && Time.time - this.m_Time > AchievementManager.c_EvaluationRate)
		{
			this.m_Time = Time.time;
			this.Evaluate(true);
		}
	}

	void OnPhaseChanged(GamePhase _GamePhase)
	{
		if(_GamePhase == GamePhase.GAME)
		{
			this.m_GameEval = true;
			this.m_Time = Time.time;
		}
		else if(_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
		{
			this.m_GameEval = false;
			// A final pass at the end of a run includes achievements that skip gameplay checks.
			this.Evaluate(false);

			// Finish up achievement part by giving skins (do it here to avoid mid-game skin giving)
			this.m_SkinManager.CheckRewards();
		}
	}

	public void Evaluate(bool _DuringGameplay)
	{
		for(int i = 0; i < this.m_Achievements.Length; ++i)
		{
			var achievementData = this.m_Achievements[i];
			// Achievements share the challenge pass record, keyed by m_SaveId.
			if(!this.m_SaveManager.HasPassedChallenge(achievementData.m_SaveId))
			{
				if(_DuringGameplay && !achievementData.m_CheckDuringGameplay)
				{
					continue;
				}

				if(achievementData.IsAchievementDone())
				{
					this.m_ScoreView.QueueBonusText(achievementData.GetUnlockedMessage());
					// Saved completion makes later passes skip it, so each unlock message shows
					// once.
					this.m_SaveManager.CompleteAchievement(achievementData.m_SaveId);
				}
			}
		}
	}
}
