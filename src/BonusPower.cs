/*
 * Bonus whose effect starts the BonusManager power state for m_Duration.
 */
using UnityEngine;

public class BonusPower : Bonus 
{
	protected override void DoEffect()
	{
		SingletonMB<BonusManager>.Instance.StartPower(m_Duration);
	}
}
