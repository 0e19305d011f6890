/*
 * Timed challenge that sets the static Pattern.s_SpeedMultiplier and a vertical gravity while it
 * runs, and is done once elapsedTime reaches m_TimeToSurvive.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengeSpeedData", menuName = "Keeper data/Challenges/Speed")]
public class ChallengeSpeedData : ChallengeData
{
	public float m_SpeedMultiplier;

	public float m_Gravity;

	public float m_TimeToSurvive;

	private float m_OldGravity;

	public override void StartChallenge()
	{
		// This is a static shared by all Pattern code rather than a per-instance value.
		Pattern.s_SpeedMultiplier = m_SpeedMultiplier;
		m_OldGravity = Physics2D.gravity.y;
		Physics2D.gravity = new Vector2(0f, m_Gravity);
		SingletonMB<GameManager>.Instance.SetRemainingTime(m_TimeToSurvive);
	}

	public override void EndChallenge()
	{
		// The multiplier is reset to 1, not to the value found at start, while gravity goes back
		// to the stored y.
		Pattern.s_SpeedMultiplier = 1f;
		Physics2D.gravity = new Vector2(0f, m_OldGravity);
	}

	public override bool IsChallengeDone()
	{
		return SingletonMB<GameManager>.Instance.elapsedTime >= m_TimeToSurvive;
	}
}
