/*
 * Runs one timed power state. StartPower registers an icon with BonusContainerView and powers the
 * Player. Update counts the time down and refreshes the icon, and either running out of time or
 * the end of a round calls EndPower.
 */
using UnityEngine;

public class BonusManager : SingletonMB<BonusManager>
{
	public Sprite m_PowerSprite;

	private bool m_IsPowered;

	private float m_PowerTime;

	private BonusContainerView m_BonusContainerView;

	/// <summary>
	/// A value of -1 means no icon is registered; EndPower resets it so the next StartPower
	/// registers a fresh icon.
	/// </summary>
	private int m_PowerUIIndex = -1;

	void Awake()
	{
		m_BonusContainerView = SingletonMB<BonusContainerView>.Instance;
		SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
	}

	void Update()
	{
		if(!m_IsPowered)
		{
			return;
		}

		m_PowerTime -= Time.deltaTime;
		if(m_PowerTime > 0f)
		{
			m_BonusContainerView.SetBonusDuration(m_PowerUIIndex, m_PowerTime);
		}
		else
		{
			// The icon is removed here, before EndPower clears the index.
			m_BonusContainerView.UnregisterBonus(m_PowerUIIndex);
			EndPower();
		}
	}

	void OnPhaseChanged(GamePhase _GamePhase)
	{
		// BonusContainerView drops the icon itself at the end of a round.
		if(m_IsPowered && (_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END))
		{
			EndPower();
		}
	}

	public void StartPower(float _Duration)
	{
		if(m_PowerUIIndex == -1)
		{
			m_PowerUIIndex = m_BonusContainerView.RegisterBonus(m_PowerSprite, _Duration);
		}
		// A second pickup while powered resets the timer rather than adding to it: with 3 left, a
		// pickup of 10 leaves 10.
		m_PowerTime = _Duration;
		m_IsPowered = true;
		SingletonMB<Player>.Instance.SetPowered(true);
	}

	void EndPower()
	{
		m_PowerUIIndex = -1;
		m_IsPowered = false;
		SingletonMB<Player>.Instance.SetPowered(false);
	}
}
