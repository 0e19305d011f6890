using UnityEngine;

public class BonusPoints : Bonus 
{
	public int m_Points = 10;

	public BonusPoints()
	{
		
	}

	protected override void DoEffect()
	{
		SingletonMB<GameManager>.Instance.AddScore(m_Points);
	}
}
