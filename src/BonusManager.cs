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

	public BonusManager()
	{
		
	}

	void Awake()
	{
		this.m_BonusContainerView = SingletonMB<BonusContainerView>.Instance;
	}
}
