/*
 * Tracks a count of objects raised by CountUp and lowered by CountDown, and turns a large enough
 * count into a stack bonus. Update enables the stack once the count reaches
 * Constants.c_MinStackCount and keeps the highest count seen. It pays that peak as score when the
 * count falls below the minimum or more than 10 below the peak, then resets. Nothing is checked
 * while the player is powered, and a round end clears an active stack without paying it.
 */
using UnityEngine;

public class StackManager : SingletonMB<StackManager>
{
    /// <summary>
    /// CountDown floors this at zero.
    /// </summary>
    private int m_ObjectCount;

    private PhysicActivator m_StackActivator;
    /// <summary>
    /// Peak count of the active stack, which is the amount paid as score.
    /// </summary>
    private int m_StackCount;
    private float m_StackOutTime;

    private bool m_StackEnabled;

    // Cached components;
    private ScoreView m_ScoreView;
    private HapticFeedback m_HapticManager;

    public int stackCount
    {
        get
        {
            return m_StackCount;
        }
    }

    private void Awake()
    {
        m_ScoreView = SingletonMB<ScoreView>.Instance;
        m_HapticManager = SingletonMB<HapticFeedback>.Instance;

        m_ObjectCount = 0;

        SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
    }

    private void OnPhaseChanged(GamePhase _GamePhase)
    {
        // Counts reset only if a stack was active; otherwise m_ObjectCount carries over into the
        // next round.
        if (_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
        {
            if (m_StackEnabled)
            {
                m_ScoreView.EnableStack(false);
                m_StackActivator = null;
                m_StackEnabled = false;
                m_StackCount = 0;
                m_ObjectCount = 0;
            }
        }
    }

    public void CountUp()
    {
        m_HapticManager.DoLightImapactHaptic();
        m_ObjectCount += 1;
    }

    public void CountDown()
    {
        m_ObjectCount -= 1;

        if (m_ObjectCount < 0)
        {
            m_ObjectCount = 0;
        }
    }

    private void Update()
    {
        if (SingletonMB<Player>.Instance.isPowered)
        {
            return;
        }

        if (!m_StackEnabled)
        {
            if (m_ObjectCount >= Constants.c_MinStackCount)
            {
                m_StackEnabled = true;
                m_StackCount = m_ObjectCount;
                m_ScoreView.SetStack(m_StackCount);
                m_ScoreView.EnableStack(true);
            }
        }
        else
        {
            if (m_ObjectCount >= Constants.c_MinStackCount)
            {
                // The peak only rises; a falling count leaves it unchanged.
                if (m_ObjectCount > m_StackCount)
                {
                    m_StackCount = m_ObjectCount;
                    m_ScoreView.SetStack(m_StackCount);
                }

                // Example: a peak of 25 ends when the count drops to 14, paying 25, provided 14 is
                // still at or above the minimum.
                if ((m_StackCount - m_ObjectCount) > 10)
                {
                    m_StackEnabled = false;
                    SingletonMB<ScoreView>.Instance.QueueBonusText("Stacked! +" + m_StackCount + "!");
                    SingletonMB<GameManager>.Instance.AddScore(m_StackCount);
                    m_StackCount = 0;
                    m_ObjectCount = 0;
                    m_ScoreView.EnableStack(false);
                }
            }
            else
            {
                // The count fell below the minimum, so the peak is paid the same way.
                m_StackEnabled = false;
                SingletonMB<ScoreView>.Instance.QueueBonusText("Stacked! +" + m_StackCount + "!");
                SingletonMB<GameManager>.Instance.AddScore(m_StackCount);
                m_StackCount = 0;
                m_ObjectCount = 0;
                m_ScoreView.EnableStack(false);
            }
        }
    }
}
