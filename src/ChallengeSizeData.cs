/*
 * Timed challenge that grows the Player by m_PlayerSize at start and calls Grow(1f) at the end. It
 * is done once elapsedTime reaches m_TimeToSurvive.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengeSizeData", menuName = "Keeper data/Challenges/Size")]
public class ChallengeSizeData : ChallengeData
{
	public float m_PlayerSize;

	public float m_TimeToSurvive;

	public override void StartChallenge()
	{
		// The remaining time is set to the same duration that IsChallengeDone checks.
		SingletonMB<GameManager>.Instance.SetRemainingTime(m_TimeToSurvive);

		// Increase player's size
		SingletonMB<Player>.Instance.Grow(m_PlayerSize);
	}

	public override void EndChallenge()
	{
		// Restore player's size
		SingletonMB<Player>.Instance.Grow(1f);
	}

	public override bool IsChallengeDone()
	{
		return SingletonMB<GameManager>.Instance.elapsedTime >= m_TimeToSurvive;
	}
}
