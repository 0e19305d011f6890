using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Stores all progress in PlayerPrefs. Missing keys read as defaults, so a fresh install needs no
/// setup.
/// </summary>
public class SaveManager : SingletonMB<SaveManager>
{
    /// <summary>
    /// Unlock, challenge and achievement checks only test whether the key exists, so the stored
    /// value is never read.
    /// </summary>
    public bool HasUnlockedSkin(string _SaveId)
    {
        return PlayerPrefs.HasKey(_SaveId);
    }

    public void UnlockSkin(string _SaveId)
    {
        PlayerPrefs.SetInt(_SaveId, 1);
    }

    public string GetSelectedCircleSkin()
    {
        if (!PlayerPrefs.HasKey("CurrentCircleSkin"))
        {
            return null;
        }

        return PlayerPrefs.GetString("CurrentCircleSkin");
    }

    public void SetSelectedCircleSkin(string _SaveId)
    {
        PlayerPrefs.SetString("CurrentCircleSkin", _SaveId);
    }

    public string GetSelectedDieZoneSkin()
    {
        if (!PlayerPrefs.HasKey("CurrentDieZoneSkin"))
        {
            return null;
        }

        return PlayerPrefs.GetString("CurrentDieZoneSkin");
    }

    public void SetSelectedDieZoneSkin(string _SaveId)
    {
        PlayerPrefs.SetString("CurrentDieZoneSkin", _SaveId);
    }

    public bool HasPassedChallenge(string _SaveId)
    {
        return PlayerPrefs.HasKey(_SaveId);
    }

    public void PassChallenge(string _SaveId)
    {
        // The guard keeps ChallengeCount from counting the same challenge twice.
        if (!HasPassedChallenge(_SaveId))
        {
            PlayerPrefs.SetInt("ChallengeCount", GetPassedChallengeCount() + 1);
            PlayerPrefs.SetInt(_SaveId, 1);
        }
    }

    public int GetPassedChallengeCount()
    {
        if (!PlayerPrefs.HasKey("ChallengeCount"))
        {
            return 0;
        }

        return PlayerPrefs.GetInt("ChallengeCount");
    }

    /// <summary>
    /// Only ever raises the stored best score.
    /// </summary>
    public void SetBestScore(int _Score)
    {
        if (_Score > GetBestScore())
        {
            PlayerPrefs.SetInt("BestScore", _Score);
        }
    }

    public int GetBestScore()
    {
        if (!PlayerPrefs.HasKey("BestScore"))
        {
            return 0;
        }

        return PlayerPrefs.GetInt("BestScore");
    }

    public void AddScoreToSum(int _Score)
    {
        int _Sum = GetScoreSum();

        PlayerPrefs.SetInt("ScoreSum", _Sum + _Score);
    }

    public void RemoveScoreToSum(int _Score)
    {
        int _Sum = GetScoreSum();

        // The sum is floored at 0 rather than going negative.
        if (_Sum - _Score < 0)
        {
            _Sum = 0;
        }
        else
        {
            _Sum -= _Score;
        }

        PlayerPrefs.SetInt("ScoreSum", _Sum);
    }

    public int GetScoreSum()
    {
        if (!PlayerPrefs.HasKey("ScoreSum"))
        {
            return 0;
        }

        return PlayerPrefs.GetInt("ScoreSum");
    }

    public void IncScoreSumTarget()
    {
        int _TargetIndex = PlayerPrefs.HasKey("ScoreSumTarget") ? PlayerPrefs.GetInt("ScoreSumTarget") : 0;

        PlayerPrefs.SetInt("ScoreSumTarget", _TargetIndex + 1);
    }

    /// <summary>
    /// The target grows by 100 per increment: index 0 gives 500, index 3 gives 800.
    /// </summary>
    public int GetScoreSumTarget()
    {
        if (PlayerPrefs.HasKey("ScoreSumTarget"))
        {
            int _TargetIndex = PlayerPrefs.GetInt("ScoreSumTarget");

            int _ExtraTarget = Mathf.RoundToInt(100f * _TargetIndex);

            return 500 + _ExtraTarget;
        }

        return 500;
    }

    public int GetDeadCount()
    {
        if (PlayerPrefs.HasKey("DeadCount"))
        {
            return PlayerPrefs.GetInt("DeadCount");
        }

        return 0;
    }

    public void SaveDeadCount()
    {
        int _Count = GetDeadCount();
        PlayerPrefs.SetInt("DeadCount", _Count + 1);
    }

    public bool HasCompletedAchievement(string _SaveId)
    {
        return PlayerPrefs.HasKey(_SaveId);
    }

    public void CompleteAchievement(string _SaveId)
    {
        PlayerPrefs.SetInt(_SaveId, 1);
    }

    public void EnableVibrations(bool _Enable)
    {
        PlayerPrefs.SetInt("VibrationsEnabled", _Enable ? 1 : 0);
    }

    public bool AreVibrationsEnabled()
    {
        // Activated by default
        if (!PlayerPrefs.HasKey("VibrationsEnabled"))
        {
            return true;
        }

        return PlayerPrefs.GetInt("VibrationsEnabled") == 1;
    }

    public void EnableSounds(bool _Enable)
    {
        PlayerPrefs.SetInt("SoundsEnabled", _Enable ? 1 : 0);
    }

    public bool AreSoundsEnabled()
    {
        // Activated by default
        if (!PlayerPrefs.HasKey("SoundsEnabled"))
        {
            return true;
        }

        return PlayerPrefs.GetInt("SoundsEnabled") == 1;
    }

    public bool HasTriggerTuto()
    {
        return PlayerPrefs.HasKey("TutoTriggered");
    }

    public void TriggerTuto()
    {
        PlayerPrefs.SetInt("TutoTriggered", 1);
    }

    public int GetBackgroundSkinCount()
    {
        if (PlayerPrefs.HasKey("BackgroundSkinCount"))
        {
            return PlayerPrefs.GetInt("BackgroundSkinCount");
        }

        return 0;
    }

    public void AddBackgroundSkin()
    {
        int _Count = GetBackgroundSkinCount();

        PlayerPrefs.SetInt("BackgroundSkinCount", _Count + 1);

        // A newly added background starts out not validated. A missing key counts as validated,
        // which line 605 relies on.
        PlayerPrefs.SetInt("BackgroundValidated", 0);
    }

    public bool IsBackgroundSkinValidated()
    {
        if (PlayerPrefs.HasKey("BackgroundValidated"))
        {
            return PlayerPrefs.GetInt("BackgroundValidated") == 1;
        }

        return true;
    }

    public void ValidateBackgroundSkin()
    {
        PlayerPrefs.SetInt("BackgroundValidated", 1);
    }

    public int GetCurrency()
    {
        if (PlayerPrefs.HasKey("Currency"))
        {
            return PlayerPrefs.GetInt("Currency");
        }

        return 0;
    }

    /// <summary>
    /// There is no lower bound, so a negative offset can bring the balance below zero.
    /// </summary>
    public void AddCurrency(int _CurrencyOffset)
    {
        PlayerPrefs.SetInt("Currency", _CurrencyOffset + GetCurrency());
    }

    public bool HasDailyReward()
    {
        return PlayerPrefs.HasKey("DailyReward");
    }

    public int GetDailyReward()
    {
        if (PlayerPrefs.HasKey("DailyReward"))
        {
            return PlayerPrefs.GetInt("DailyReward");
        }

        return 0;
    }

    public void SetDailyReward(int _Level)
    {
        PlayerPrefs.SetInt("DailyReward", _Level);
    }

    public DateTime GetDailyRewardDate()
    {
        if (PlayerPrefs.HasKey("DailyRewardDate"))
        {
            // Parsed with the invariant culture, the one ToString used when saving, so a change of
            // the device's region or language reads the same date. A missing date reads as now.
            return DateTime.Parse(PlayerPrefs.GetString("DailyRewardDate"), CultureInfo.InvariantCulture);
        }

        return DateTime.Now;
    }

    public void SetDailyRewardDate(DateTime _Date)
    {
        PlayerPrefs.SetString("DailyRewardDate", _Date.ToString(CultureInfo.InvariantCulture));
    }
}
