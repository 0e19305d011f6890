/*
 * Persists progress and settings in PlayerPrefs: skins, selections, challenges, best score, a
 * score sum with a rising target, deaths, achievements, sound and vibration switches, the tutorial
 * flag, background skins, currency and the daily reward. Unlock, challenge, achievement and
 * tutorial flags are stored as the mere presence of a key. Skins, challenges and achievements
 * share one key space, so an id set by one of them counts for all three. Each getter returns a
 * default when its key is missing: 0, null, true or the current time.
 */
using System;
using System.Globalization;
using UnityEngine;

public class SaveManager : SingletonMB<SaveManager>
{
    /// <summary>
    /// True once the key exists at all. UnlockSkin writes 1, but the value is not read here.
    /// </summary>
    public bool HasUnlockedSkin(string _SaveId)
    {
        return PlayerPrefs.HasKey(_SaveId);
    }

    public void UnlockSkin(string _SaveId)
    {
        PlayerPrefs.SetInt(_SaveId, 1);
    }

    /// <summary>
    /// Null when nothing has been selected yet, which SkinManager treats as a first run.
    /// </summary>
    public string GetSelectedCircleSkin()
    {
        if (!PlayerPrefs.HasKey(Constants.c_CurrentCircleSkinSave))
        {
            return null;
        }

        return PlayerPrefs.GetString(Constants.c_CurrentCircleSkinSave);
    }

    public void SetSelectedCircleSkin(string _SaveId)
    {
        PlayerPrefs.SetString(Constants.c_CurrentCircleSkinSave, _SaveId);
    }

    public string GetSelectedDieZoneSkin()
    {
        if (!PlayerPrefs.HasKey(Constants.c_CurrentDieZoneSkinSave))
        {
            return null;
        }

        return PlayerPrefs.GetString(Constants.c_CurrentDieZoneSkinSave);
    }

    public void SetSelectedDieZoneSkin(string _SaveId)
    {
        PlayerPrefs.SetString(Constants.c_CurrentDieZoneSkinSave, _SaveId);
    }

    public bool HasPassedChallenge(string _SaveId)
    {
        return PlayerPrefs.HasKey(_SaveId);
    }

    public void PassChallenge(string _SaveId)
    {
        // The guard stops a repeated pass from bumping the count twice. The count is written
        // before the flag.
        if (!HasPassedChallenge(_SaveId))
        {
            PlayerPrefs.SetInt(Constants.c_ChallengeCountSave, GetPassedChallengeCount() + 1);
            PlayerPrefs.SetInt(_SaveId, 1);
        }
    }

    public int GetPassedChallengeCount()
    {
        if (!PlayerPrefs.HasKey(Constants.c_ChallengeCountSave))
        {
            return 0;
        }

        return PlayerPrefs.GetInt(Constants.c_ChallengeCountSave);
    }

    /// <summary>
    /// Keeps the maximum: a lower or equal score leaves the stored value unchanged.
    /// </summary>
    public void SetBestScore(int _Score)
    {
        if (_Score > GetBestScore())
        {
            PlayerPrefs.SetInt(Constants.c_BestScoreSave, _Score);
        }
    }

    public int GetBestScore()
    {
        if (!PlayerPrefs.HasKey(Constants.c_BestScoreSave))
        {
            return 0;
        }

        return PlayerPrefs.GetInt(Constants.c_BestScoreSave);
    }

    /// <summary>
    /// Adds to the stored sum, reading a missing key as 0; the result is not clamped.
    /// </summary>
    public void AddScoreToSum(int _Score)
    {
        int _Sum = GetScoreSum();

        PlayerPrefs.SetInt(Constants.c_ScoreSumSave, _Sum + _Score);
    }

    /// <summary>
    /// Floors at zero: a sum of 10 minus 15 stores 0, while 30 minus 15 stores 15.
    /// </summary>
    public void RemoveScoreToSum(int _Score)
    {
        int _Sum = GetScoreSum();

        if (_Sum - _Score < 0)
        {
            _Sum = 0;
        }
        else
        {
            _Sum -= _Score;
        }

        PlayerPrefs.SetInt(Constants.c_ScoreSumSave, _Sum);
    }

    public int GetScoreSum()
    {
        if (!PlayerPrefs.HasKey(Constants.c_ScoreSumSave))
        {
            return 0;
        }

        return PlayerPrefs.GetInt(Constants.c_ScoreSumSave);
    }

    /// <summary>
    /// Advances the index that GetScoreSumTarget multiplies by. A missing key counts as 0, so the
    /// first call stores 1.
    /// </summary>
    public void IncScoreSumTarget()
    {
        int _TargetIndex = PlayerPrefs.HasKey(Constants.c_ScoreSumTargetSave) ? PlayerPrefs.GetInt(Constants.c_ScoreSumTargetSave) : 0;

        PlayerPrefs.SetInt(Constants.c_ScoreSumTargetSave, _TargetIndex + 1);
    }

    /// <summary>
    /// The target grows linearly with the index: base plus base times factor times index, rounded.
    /// Index 0 and a missing key both give the base.
    /// </summary>
    public int GetScoreSumTarget()
    {
        if (PlayerPrefs.HasKey(Constants.c_ScoreSumTargetSave))
        {
            int _TargetIndex = PlayerPrefs.GetInt(Constants.c_ScoreSumTargetSave);

            return Constants.c_TargetScoreSum + Mathf.RoundToInt(Constants.c_TargetScoreSum * Constants.c_ScoreSumIncFactor * _TargetIndex);
        }

        return Constants.c_TargetScoreSum;
    }

    public int GetDeadCount()
    {
        if (PlayerPrefs.HasKey(Constants.c_DeadCountSave))
        {
            return PlayerPrefs.GetInt(Constants.c_DeadCountSave);
        }

        return 0;
    }

    public void SaveDeadCount()
    {
        int _Count = GetDeadCount();
        PlayerPrefs.SetInt(Constants.c_DeadCountSave, _Count + 1);
    }

    public bool HasCompletedAchievement(string _SaveId)
    {
        return PlayerPrefs.HasKey(_SaveId);
    }

    public void CompleteAchievement(string _SaveId)
    {
        PlayerPrefs.SetInt(_SaveId, 1);
    }

    /// <summary>
    /// Stored as 1 or 0, and read back as enabled only when the value is exactly 1.
    /// </summary>
    public void EnableVibrations(bool _Enable)
    {
        PlayerPrefs.SetInt(Constants.c_VibrationsEnabledSave, _Enable ? 1 : 0);
    }

    public bool AreVibrationsEnabled()
    {
        // Activated by default
        if (!PlayerPrefs.HasKey(Constants.c_VibrationsEnabledSave))
        {
            return true;
        }

        return PlayerPrefs.GetInt(Constants.c_VibrationsEnabledSave) == 1;
    }

    public void EnableSounds(bool _Enable)
    {
        PlayerPrefs.SetInt(Constants.c_SoundsEnabledSave, _Enable ? 1 : 0);
    }

    public bool AreSoundsEnabled()
    {
        // Activated by default
        if (!PlayerPrefs.HasKey(Constants.c_SoundsEnabledSave))
        {
            return true;
        }

        return PlayerPrefs.GetInt(Constants.c_SoundsEnabledSave) == 1;
    }

    public bool HasTriggerTuto()
    {
        return PlayerPrefs.HasKey(Constants.c_TutoTriggerSave);
    }

    public void TriggerTuto()
    {
        PlayerPrefs.SetInt(Constants.c_TutoTriggerSave, 1);
    }

    public int GetBackgroundSkinCount()
    {
        if (PlayerPrefs.HasKey(Constants.c_BackgroundSkinCountSave))
        {
            return PlayerPrefs.GetInt(Constants.c_BackgroundSkinCountSave);
        }

        return 0;
    }

    public void AddBackgroundSkin()
    {
        int _Count = GetBackgroundSkinCount();

        PlayerPrefs.SetInt(Constants.c_BackgroundSkinCountSave, _Count + 1);

        // A newly added background starts out not validated. A missing key counts as validated,
        // which Earth.RefreshSkins relies on.
        PlayerPrefs.SetInt(Constants.c_BackgroundValidatedSave, 0);
    }

    /// <summary>
    /// A missing key reads as validated, so this is true before any background has been added.
    /// </summary>
    public bool IsBackgroundSkinValidated()
    {
        if (PlayerPrefs.HasKey(Constants.c_BackgroundValidatedSave))
        {
            return PlayerPrefs.GetInt(Constants.c_BackgroundValidatedSave) == 1;
        }

        return true;
    }

    public void ValidateBackgroundSkin()
    {
        PlayerPrefs.SetInt(Constants.c_BackgroundValidatedSave, 1);
    }

    public int GetCurrency()
    {
        if (PlayerPrefs.HasKey(Constants.c_CurrencySave))
        {
            return PlayerPrefs.GetInt(Constants.c_CurrencySave);
        }

        return 0;
    }

    /// <summary>
    /// A negative offset subtracts, and the result is not floored at zero.
    /// </summary>
    public void AddCurrency(int _CurrencyOffset)
    {
        PlayerPrefs.SetInt(Constants.c_CurrencySave, _CurrencyOffset + GetCurrency());
    }

    /// <summary>
    /// True once any level has been set, even 0.
    /// </summary>
    public bool HasDailyReward()
    {
        return PlayerPrefs.HasKey(Constants.c_DailyRewardSave);
    }

    public int GetDailyReward()
    {
        if (PlayerPrefs.HasKey(Constants.c_DailyRewardSave))
        {
            return PlayerPrefs.GetInt(Constants.c_DailyRewardSave);
        }

        return 0;
    }

    public void SetDailyReward(int _Level)
    {
        PlayerPrefs.SetInt(Constants.c_DailyRewardSave, _Level);
    }

    public DateTime GetDailyRewardDate()
    {
        if (PlayerPrefs.HasKey(Constants.c_DailyRewardDateSave))
        {
            // Parsed with the invariant culture, the one ToString used when saving, so a change of
            // the device's region or language reads the same date. A missing date reads as now.
            return DateTime.Parse(PlayerPrefs.GetString(Constants.c_DailyRewardDateSave), CultureInfo.InvariantCulture);
        }

        return DateTime.Now;
    }

    public void SetDailyRewardDate(DateTime _Date)
    {
        PlayerPrefs.SetString(Constants.c_DailyRewardDateSave, _Date.ToString(CultureInfo.InvariantCulture));
    }
}
