/*
 * Timed challenge that swaps Physics2D gravity for a vertical m_Gravity while it runs and is done
 * once elapsedTime reaches m_TimeToSurvive.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengeGravityData", menuName = "Keeper data/Challenges/Gravity")]
public class ChallengeGravityData : ChallengeData
{
	public float m_Gravity;

	public float m_TimeToSurvive;

	private float m_OldGravity;

	public override void StartChallenge()
	{
		SingletonMB<GameManager>.Instance.SetRemainingTime(m_TimeToSurvive);

		// Only the y part of gravity is kept, and EndChallenge restores it with x set to 0.
		// StartChallenge must therefore run before EndChallenge.
		m_OldGravity = Physics2D.gravity.y;
		Physics2D.gravity = new Vector2(0f, m_Gravity);
	}

	public override void EndChallenge()
	{
		Physics2D.gravity = new Vector2(0f, m_OldGravity);
	}

	public override bool IsChallengeDone()
	{
		return SingletonMB<GameManager>.Instance.elapsedTime >= m_TimeToSurvive;
	}
}
