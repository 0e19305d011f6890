/*
 * Loads circle, die-zone and background skin assets from Resources, sorts each list by m_Index,
 * and restores the saved circle and die-zone choices. On first run it unlocks and selects the
 * first skin of each list instead. Selection runs as a coroutine that waits one frame, then
 * applies the skin only if it is unlocked, saving its id and passing the sprite to Player or
 * DieZone. CheckRewards unlocks each locked circle or die-zone skin whose achievements are all
 * complete, queues it in SkinRewardView, then asks the view to show the next reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkinManager : SingletonMB<SkinManager>
{
    private const string c_SkinPath = "Data/Skins/";
    private const string c_CircleSkinFolder = "Circle";
    private const string c_DieZoneSkinFolder = "DieZone";
    private const string c_BackgroundSkinFolder = "Background";

    public Sprite m_WhiteRingSprite;

    private List<SkinData> m_CircleSkins;

    private List<SkinData> m_DieZoneSkins;

    private List<BackgroundSkinData> m_BackgroundSkins;

    public List<SkinData> circleSkins
    {
        get
        {
            return m_CircleSkins;
        }
    }

    public List<SkinData> dieZoneSkins
    {
        get
        {
            return m_DieZoneSkins;
        }
    }

    public List<BackgroundSkinData> backgroundSkins
    {
        get
        {
            return m_BackgroundSkins;
        }
    }

    private SkinData m_CurrentCircleSkin;
    public SkinData currentCircleSkin
    {
        get
        {
            return m_CurrentCircleSkin;
        }
    }

    public string currentCircleSkinSaveId
    {
        get
        {
            return m_CurrentCircleSkin != null ? m_CurrentCircleSkin.m_SaveId : null;
        }
    }

    private SkinData m_CurrentDieZoneSkin;
    public SkinData currentDieZoneSkin
    {
        get
        {
            return m_CurrentDieZoneSkin;
        }
    }

    public string currentDieZoneSkinSaveId
    {
        get
        {
            return m_CurrentDieZoneSkin != null ? m_CurrentDieZoneSkin.m_SaveId : null;
        }
    }

    private SaveManager m_SaveManager;
    private Player m_Player;
    private DieZone m_DieZone;
    private SkinRewardView m_SkinRewardView;

    private void Awake()
    {
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_Player = SingletonMB<Player>.Instance;
        m_DieZone = SingletonMB<DieZone>.Instance;
        m_SkinRewardView = SingletonMB<SkinRewardView>.Instance;

        // Runs in Awake, so the lists exist before any Start; the selection itself takes effect a
        // frame later.
        LoadSkins();
    }

    private void LoadSkins()
    {
        // Load Circle Skins
        m_CircleSkins = new List<SkinData>();
        m_CircleSkins.AddRange(Resources.LoadAll<SkinData>(c_SkinPath + c_CircleSkinFolder));
        // Ascending by m_Index. List.Sort is not stable, so skins with duplicate indexes have no
        // fixed order.
        m_CircleSkins.Sort((x, y) => x.m_Index.CompareTo(y.m_Index));

        string _SavedCircleSkin = m_SaveManager.GetSelectedCircleSkin();
        if (string.IsNullOrEmpty(_SavedCircleSkin))
        {
            // After sorting, index 0 is the lowest m_Index. An empty folder makes this indexing
            // throw ArgumentOutOfRangeException.
            SkinData _DefaultData = m_CircleSkins[0];
            // Unlocked first, because the coroutine ignores locked skins.
            m_SaveManager.UnlockSkin(_DefaultData.m_SaveId);

            SelectCircleSkin(_DefaultData);
        }
        else
        {
            // A saved id that matches no loaded skin leaves the current skin null, with no
            // fallback chosen.
            for (int _Index = 0; _Index < m_CircleSkins.Count; ++_Index)
            {
                if (_SavedCircleSkin.Equals(m_CircleSkins[_Index].m_SaveId))
                {
                    SelectCircleSkin(m_CircleSkins[_Index]);
                }
            }
        }

        // Load DieZoneSkins
        m_DieZoneSkins = new List<SkinData>();
        m_DieZoneSkins.AddRange(Resources.LoadAll<SkinData>(c_SkinPath + c_DieZoneSkinFolder));
        m_DieZoneSkins.Sort((x, y) => x.m_Index.CompareTo(y.m_Index));

        string _SavedDieZoneSkin = m_SaveManager.GetSelectedDieZoneSkin();
        if (string.IsNullOrEmpty(_SavedDieZoneSkin))
        {
            SkinData _DefaultData = m_DieZoneSkins[0];
            m_SaveManager.UnlockSkin(_DefaultData.m_SaveId);

            SelectDieZoneSkin(_DefaultData);
        }
        else
        {
            for (int _Index = 0; _Index < m_DieZoneSkins.Count; ++_Index)
            {
                if (_SavedDieZoneSkin.Equals(m_DieZoneSkins[_Index].m_SaveId))
                {
                    SelectDieZoneSkin(m_DieZoneSkins[_Index]);
                }
            }
        }

        // Load Background
        m_BackgroundSkins = new List<BackgroundSkinData>();
        m_BackgroundSkins.AddRange(Resources.LoadAll<BackgroundSkinData>(c_SkinPath + c_BackgroundSkinFolder));
        m_BackgroundSkins.Sort((x, y) => x.m_Index.CompareTo(y.m_Index));
    }

    // Select Circle Skin
    public void SelectCircleSkin(SkinData _Data)
    {
        // Returns at once; currentCircleSkin keeps its old value until the coroutine runs a frame
        // later.
        StartCoroutine(SelectCircleCoroutine(_Data));
    }

    private IEnumerator SelectCircleCoroutine(SkinData _Data)
    {
        // Wait one frame
        yield return null;

        // A locked skin is ignored silently, leaving the previous selection and the saved id as
        // they were.
        if (!m_SaveManager.HasUnlockedSkin(_Data.m_SaveId))
        {
            yield break;
        }

        m_CurrentCircleSkin = _Data;
        m_SaveManager.SetSelectedCircleSkin(_Data.m_SaveId);

        m_Player.ChangeSkin(_Data.m_SkinImage);
    }

    // Select DieZone Skin
    public void SelectDieZoneSkin(SkinData _Data)
    {
        StartCoroutine(SelectDieZoneCoroutine(_Data));
    }

    IEnumerator SelectDieZoneCoroutine(SkinData _Data)
    {
        // Wait one frame
        yield return null;

        if (!m_SaveManager.HasUnlockedSkin(_Data.m_SaveId))
        {
            yield break;
        }

        m_CurrentDieZoneSkin = _Data;
        m_SaveManager.SetSelectedDieZoneSkin(_Data.m_SaveId);

        m_DieZone.ChangeSkin(_Data.m_SkinImage);
    }

    // Rewards
    public void CheckRewards()
    {
        CheckSkinAchievements(m_CircleSkins);
        CheckSkinAchievements(m_DieZoneSkins);

        // Launch Rewards
        m_SkinRewardView.ShowNextReward();
    }

    private void CheckSkinAchievements(List<SkinData> _Skins)
    {
        for (int _Index = 0; _Index < _Skins.Count; ++_Index)
        {
            SkinData _Data = _Skins[_Index];

            // Skins already unlocked are skipped, so each skin is rewarded only once.
            if (m_SaveManager.HasUnlockedSkin(_Data.m_SaveId))
            {
                continue;
            }

            // Check if all achievements are completed
            bool _AreCompleted = true;

            List<AchievementData> _SkinAchievements = _Data.m_Achievements;
            // Every achievement is checked even after a miss. An empty list counts as completed,
            // so such a skin unlocks on the first check.
            for (int _AchievIndex = 0; _AchievIndex < _SkinAchievements.Count; ++_AchievIndex)
            {
                if (!m_SaveManager.HasCompletedAchievement(_SkinAchievements[_AchievIndex].m_SaveId))
                {
                    _AreCompleted = false;
                }
            }

            if (_AreCompleted)
            {
                m_SaveManager.UnlockSkin(_Data.m_SaveId);
                // Only queued here; CheckRewards shows the rewards after scanning both lists.
                m_SkinRewardView.AddReward(_Data);
            }
        }
    }
}
