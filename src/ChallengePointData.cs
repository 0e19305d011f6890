/*
 * Challenge that is done when the live GameManager score reaches m_PointToReach; its text shows
 * that target in place of "%".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengePointData", menuName = "Keeper data/Challenges/Point")]
public class ChallengePointData : ChallengeData
{
	public int m_PointToReach;

	public override bool IsChallengeDone()
	{
		// The comparison is inclusive, so a target of 100 is met at a score of exactly 100.
		return SingletonMB<GameManager>.Instance.score >= m_PointToReach;
	}

	public override string GetText()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LocId);
		return text.Replace("%", m_PointToReach.ToString());
	}
}
