/*
 * Runs one game session as a phase machine for a Unity scene, switching views, scores, saves and
 * ad and analytics calls on each phase change. Every transition goes through ChangePhase, which
 * runs that phase's entry actions, shows or hides the challenge and skin menus, stores the phase
 * and then raises onPhaseChanged. A round starts from LaunchNormalGame or LaunchChallenge, and
 * ends through Die, ChallengeLoop or the save-me buttons. A failed round may first detour once
 * through SAVE_ME, which pauses time until a rewarded video or the game-over button decides
 * between CONTINUE_GAME and the end phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : SingletonMB<GameManager> {
  /// <summary>
  /// Raised at the end of ChangePhase, after the new phase has been stored.
  /// </summary>
  public delegate void OnPhaseChanged(GamePhase _GamePhase);

  int m_Score;
  GamePhase m_GamePhase;
  bool m_IsChallenge;
  bool m_ChallengeSuccess;
  ChallengeData m_CurrentChallenge;
  float m_SessionStartTime;
  float m_RemainingTime;
  ChallengeView m_ChallengeView;
  SkinView m_SkinView;
  ScoreView m_ScoreView;
  SaveManager m_SaveManager;
  SaveMeView m_SaveMeView;

  DailyRewardView m_DailyRewardView;

  /// <summary>
  /// Reset when each round enters GAME, so the save-me offer can appear at most once per round.
  /// </summary>
  bool m_HasUsedSaveMe;

  /// <summary>
  /// One dictionary reused for each end event, so it is cleared before it is filled.
  /// </summary>
  Dictionary<string, object> m_TrackingParams;

  public event OnPhaseChanged onPhaseChanged;

  SpecialData m_SpecialSet;

  public int score {
    get { return m_Score; }
  }

  public GamePhase gamePhase {
    get { return m_GamePhase; }
  }

  public bool isChallenge {
    get { return m_IsChallenge; }
  }

  public bool isChallengeSuccess {
    get { return m_ChallengeSuccess; }
  }

  public ChallengeData currentChallenge {
    get { return m_CurrentChallenge; }
  }

  /// <summary>
  /// Time.time follows Time.timeScale, so time spent paused in SAVE_ME is not counted. Time played
  /// after a continue is counted, because the start time is only reset in GAME.
  /// </summary>
  public float elapsedTime {
    get { return Time.time - m_SessionStartTime; }
  }

  public SpecialData specialSet {
    get { return m_SpecialSet; }
  }

  /// <summary>
  /// The save-me and daily reward views start hidden. After that, only ChangePhase and the save-me
  /// handlers show or hide them.
  /// </summary>
  void Awake() {
    Application.targetFrameRate = 60;

    m_ChallengeView = ChallengeView.Instance;
    m_SkinView = SkinView.Instance;
    m_ScoreView = ScoreView.Instance;
    m_SaveManager = SaveManager.Instance;
    m_SaveMeView = SaveMeView.Instance;
    m_SaveMeView.gameObject.SetActive(false);
    m_DailyRewardView = DailyRewardView.Instance;
    m_DailyRewardView.gameObject.SetActive(false);
    m_TrackingParams = new Dictionary<string, object>();
  }

  void Start() {
    VoodooSauce.ShowBanner(OnBannerDisplayed);

    ChangePhase(GamePhase.MAIN_MENU);
  }

  public void Die() {
    if (m_IsChallenge) {
      m_ChallengeSuccess = false;
      ChangePhase(GamePhase.CHALLENGE_END);
    } else {
      ChangePhase(GamePhase.NORMAL_END);
    }
  }

  /// <summary>
  /// When m_IsChallenge is set, m_CurrentChallenge must be non-null, because its display flag is
  /// read here.
  /// </summary>
  bool NeedToDisplayScore() {
    return !m_IsChallenge || m_CurrentChallenge.m_DisplayScore;
  }

  /// <summary>
  /// Undoes the pause set by SAVE_ME. A completed video continues the round with its score and
  /// start time kept. Otherwise the end phase runs again, and since m_HasUsedSaveMe is already set
  /// it finishes the round this time.
  /// </summary>
  void OnRewardedVideo(bool _Completed) {
    Time.timeScale = 1.0f;
    m_SaveMeView.gameObject.SetActive(false);
    if (_Completed) {
      ChangePhase(GamePhase.CONTINUE_GAME);
    } else {
      if (m_IsChallenge) {
        ChangePhase(GamePhase.CHALLENGE_END);
      } else {
        ChangePhase(GamePhase.NORMAL_END);
      }
    }
  }

  void OnInterstitialComplete() {
  }

  public void OnSaveMeButton() {
    VoodooSauce.ShowRewardedVideo(OnRewardedVideo);
  }

  public void OnGameOverButton() {
    m_SaveMeView.gameObject.SetActive(false);
    Time.timeScale = 1.0f;
    if (m_IsChallenge) {
      ChangePhase(GamePhase.CHALLENGE_END);
    } else {
      ChangePhase(GamePhase.NORMAL_END);
    }
  }

  void OnBannerDisplayed(float _Height) {
  }

  public void ChangePhase(GamePhase _GamePhase) {
    if (_GamePhase == GamePhase.MAIN_MENU) {
      VoodooSauce.ShowCrossPromo(null, null);
    } else {
      VoodooSauce.HideCrossPromo();
    }
    switch (_GamePhase) {
      case GamePhase.MAIN_MENU:
        // diff.Days counts whole days since the last reward date; on the same day (0) nothing
        // changes and the view stays hidden.
        DateTime now = DateTime.Now;
        if (m_SaveManager.HasDailyReward()) {
          DateTime rewardDate = m_SaveManager.GetDailyRewardDate();
          TimeSpan diff = now.Subtract(rewardDate);
          // Missing more than a day resets the streak to slot 0.
          if (diff.Days > 1) {
            m_SaveManager.SetDailyReward(0);
            m_SaveManager.SetDailyRewardDate(now);
            m_DailyRewardView.gameObject.SetActive(true);
          }
          else if (diff.Days == 1) {
            int dailyReward = m_SaveManager.GetDailyReward() + 1;
            // Slots run from 0 to 6. For example, collecting slot 6 yesterday gives 7, which wraps
            // back to 0.
            if (dailyReward > 6) {
              dailyReward = 0;
            }
            m_SaveManager.SetDailyReward(dailyReward);
            m_SaveManager.SetDailyRewardDate(now);
            m_DailyRewardView.gameObject.SetActive(true);
          }
        } else {
          m_SaveManager.SetDailyReward(0);
          m_SaveManager.SetDailyRewardDate(now);
          m_DailyRewardView.gameObject.SetActive(true);
        }
        m_ScoreView.SetBestScore(m_SaveManager.GetBestScore());
        break;
      case GamePhase.GAME:
        VoodooSauce.OnGameStarted();
        App.AnalyticsManager.TrackGameStarted();
        // The mode flags must be set before this phase runs, which LaunchNormalGame and
        // LaunchChallenge do.
        m_HasUsedSaveMe = false;
        if (m_IsChallenge) {
          m_SpecialSet = Resources.Load<SpecialData>(Constants.c_SpecialPath + m_CurrentChallenge.m_SpecialSet + "/Special");
		      m_CurrentChallenge.StartChallenge();
        } else {
          m_SpecialSet = Resources.Load<SpecialData>(Constants.c_SpecialPath + "Default/Special");
        }
        m_Score = 0;
        m_SessionStartTime = Time.time;
        if (NeedToDisplayScore()) {
          m_ScoreView.SetScore(0);
        }
        break;
      case GamePhase.CONTINUE_GAME:
        VoodooSauce.TrackCustomEvent("SaveMe");
        break;
      case GamePhase.SAVE_ME:
        // A timeScale of zero freezes scaled time and physics until OnRewardedVideo or
        // OnGameOverButton restores it.
        Time.timeScale = 0.0f;
        m_SaveMeView.gameObject.SetActive(true);
        break;
      case GamePhase.NORMAL_END:
        m_TrackingParams.Clear();
        m_TrackingParams.Add("Score", score);
        m_TrackingParams.Add("ElapsedTime", elapsedTime);
        VoodooSauce.TrackCustomEvent("NormalGame", m_TrackingParams);
        // The first ending with a video available diverts to SAVE_ME. The return skips the
        // finishing work and the menu updates, so m_GamePhase ends up as SAVE_ME rather than
        // NORMAL_END.
        if (!m_HasUsedSaveMe && VoodooSauce.IsRewardedVideoAvailable()) {
          m_HasUsedSaveMe = true;
          ChangePhase(GamePhase.SAVE_ME);
          return;
        } else {
          VoodooSauce.OnGameFinished(false, m_Score);
          App.AnalyticsManager.TrackGameCompleted(m_Score);
          if (!VoodooSauce.IsPremium()) {    
						StartCoroutine(WaitAndShowInterstitial());
					}
          m_SaveManager.SaveDeadCount();
          if (NeedToDisplayScore()) {
            m_SaveManager.AddScoreToSum(m_Score);
            m_SaveManager.SetBestScore(m_Score);
            m_ScoreView.SetBestScore(m_SaveManager.GetBestScore());
          }
        }
        break;
      case GamePhase.CHALLENGE_END:
        m_TrackingParams.Clear();
        m_TrackingParams.Add("Name", m_CurrentChallenge.m_SaveId);
        m_TrackingParams.Add("ElapsedTime", elapsedTime);
        if (m_ChallengeSuccess) {
          VoodooSauce.TrackCustomEvent("ChallengeSuccess", m_TrackingParams);
          VoodooSauce.OnGameFinished(true, m_Score);
          if (!VoodooSauce.IsPremium()) {    
						StartCoroutine(WaitAndShowInterstitial());
					}
        } else {
          VoodooSauce.TrackCustomEvent("ChallengeFailure", m_TrackingParams);
          // The save-me detour applies only to a failed challenge; a success finishes at once.
          if (!m_HasUsedSaveMe && VoodooSauce.IsRewardedVideoAvailable()) {
            m_HasUsedSaveMe = true;
            ChangePhase(GamePhase.SAVE_ME);
            return;
          } else {
            VoodooSauce.OnGameFinished(false, m_Score);
            if (!VoodooSauce.IsPremium()) {    
            	StartCoroutine(WaitAndShowInterstitial());
            }
          }
        }
        // Reached only when the round really ends.
        App.AnalyticsManager.TrackGameCompleted(m_Score);
        m_CurrentChallenge.EndChallenge();
        m_SpecialSet = Resources.Load<SpecialData>(Constants.c_SpecialPath + "Default/Special");
        // This check runs before m_IsChallenge is cleared, so it still uses the finished
        // challenge's display flag.
        if (NeedToDisplayScore()) {
          m_SaveManager.SetBestScore(m_Score);
          m_ScoreView.SetBestScore(m_SaveManager.GetBestScore());
        }
        m_IsChallenge = false;
        break;
    }
    // Each menu is visible only in its own phase, so leaving it hides it.
    m_ChallengeView.gameObject.SetActive(_GamePhase == GamePhase.CHALLENGE_MENU);
    if (_GamePhase == GamePhase.CHALLENGE_MENU) {
      m_ChallengeView.Load();
    }
    m_SkinView.gameObject.SetActive(_GamePhase == GamePhase.SKINS_MENU);
    if (_GamePhase == GamePhase.SKINS_MENU) {
      m_SkinView.Load();
    }
    // Stored only after the entry actions, so anything these actions call still sees the previous
    // phase.
    m_GamePhase = _GamePhase;
    if (onPhaseChanged != null) {
      onPhaseChanged(_GamePhase);
    }
  }
  
  IEnumerator WaitAndShowInterstitial() {
    // WaitForSeconds uses scaled time, so the interstitial waits while timeScale is zero.
    yield return new WaitForSeconds(0.5f);
    VoodooSauce.ShowInterstitial(OnInterstitialComplete);
  }
  
  /// <summary>
  /// Only challenge rounds need a check every frame; in every other phase nothing happens here.
  /// </summary>
  void Update() {
    switch (m_GamePhase) {
      case GamePhase.MAIN_MENU:
        break;
      case GamePhase.GAME:
        if (m_IsChallenge) {
          ChallengeLoop();
        }
        break;
      case GamePhase.CONTINUE_GAME:
        if (m_IsChallenge) {
          ChallengeLoop();
        }
        break;
    }
  }
  
  /// <summary>
  /// The remaining time comes from whatever SetRemainingTime last stored, not from this class.
  /// Success is recorded and saved under the challenge's save id before the end phase runs.
  /// </summary>
  void ChallengeLoop() {
    if (m_CurrentChallenge.m_DisplayTime) {
      m_ScoreView.SetRemainingTime(Time.time - m_SessionStartTime, m_RemainingTime);
    }
    if (m_CurrentChallenge.IsChallengeDone()) {
      m_ChallengeSuccess = true;
      m_SaveManager.PassChallenge(m_CurrentChallenge.m_SaveId);
      ChangePhase(GamePhase.CHALLENGE_END);
    }
  }
  
  /// <summary>
  /// The score is always added, even when the display is skipped.
  /// </summary>
  public void AddScore(int _Score) {
    m_Score += _Score;
    if (NeedToDisplayScore()) {
      m_ScoreView.SetScore(m_Score);
    }
  }
  
  public void SetRemainingTime(float _RemainingTime) {
    m_RemainingTime = _RemainingTime;
  }
  
  public void LaunchNormalGame() {
    m_IsChallenge = false;
    m_CurrentChallenge = null;
    ChangePhase(GamePhase.GAME);
  }
  
  /// <summary>
  /// The challenge data is kept until the next launch, and CHALLENGE_END calls EndChallenge on it.
  /// </summary>
  public void LaunchChallenge(ChallengeData _Data) {
    m_IsChallenge = true;
    m_CurrentChallenge = _Data;
    ChangePhase(GamePhase.GAME);
  }
}
