/*
 * Bonus whose effect adds m_Points, 10 by default, to the GameManager score.
 */
using UnityEngine;

public class BonusPoints : Bonus 
{
	public int m_Points = 10;

	protected override void DoEffect()
	{
		SingletonMB<GameManager>.Instance.AddScore(m_Points);
	}
}
