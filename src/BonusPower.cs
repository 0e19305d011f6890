using UnityEngine;

public class BonusPower : Bonus 
{
	public BonusPower()
	{
		
	}
	
	protected override void DoEffect()
	{
		SingletonMB<BonusManager>.Instance.StartPower(m_Duration);
	}
}
