/*
 * Collectible that queues m_Message on ScoreView and runs the DoEffect hook, which is empty here,
 * before the base gather-and-destroy.
 */
using UnityEngine;

public class Bonus : Collectible
{
	public string m_Message;

	public float m_Duration = 10f;

	protected override void OnPlayerTouched()
	{
		SingletonMB<ScoreView>.Instance.QueueBonusText(m_Message);
		DoEffect();

		// The base is called last so the message and the effect run before the object is
		// destroyed.
		base.OnPlayerTouched();
	}

	protected virtual void DoEffect()
	{

	}
}
