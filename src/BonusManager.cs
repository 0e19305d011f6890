using UnityEngine;

public class BonusManager : SingletonMB<BonusManager>
{
	public Sprite m_PowerSprite;

	private bool m_IsPowered;

	private float m_PowerTime;

	private BonusContainerView m_BonusContainerView;

	/// <summary>
	/// -1 means no power UI slot is in use.
	/// </summary>
	private int m_PowerUIIndex = -1;

	void Awake()
	{
		this.m_BonusContainerView = SingletonMB<BonusContainerView>.Instance;
		SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
	}

	void Update()
	{
		if(!this.m_IsPowered)
		{
			return;
		}

		this.m_PowerTime -= Time.deltaTime;
		if(this.m_PowerTime > 0f)
		{
			this.m_BonusContainerView.SetBonusDuration(this.m_PowerUIIndex, this.m_PowerTime);
		}
		else
		{
			this.m_BonusContainerView.UnregisterBonus(this.m_PowerUIIndex);
			this.EndPower();
		}
	}

	void OnPhaseChanged(GamePhase _GamePhase)
	{
		// BonusContainerView drops the icon itself at the end of a round.
		if(this.m_IsPowered && (_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END))
		{
			this.EndPower();
		}
	}

	public void StartPower(float _Duration)
	{
		if(this.m_PowerUIIndex == -1)
		{
			this.m_PowerUIIndex = this.m_BonusContainerView.RegisterBonus(this.m_PowerSprite, _Duration);
		}
		this.m_PowerTime = _Duration;
		this.m_IsPowered = true;
		SingletonMB<Player>.Instance.SetPowered(true);
	}

	void EndPower()
	{
		this.m_PowerUIIndex = -1;
		this.m_IsPowered = false;
		SingletonMB<Player>.Instance.SetPowered(false);
	}
}
