/*
 * Achievement asset that is done once the referenced challenge's save id is reported passed. It
 * keeps the base texts, with no "%" substitution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementSpecificChallengeData", menuName = "Keeper data/Achievements/SpecificChallenge")]
public class AchievementSpecificChallengeData : AchievementData
{
	public ChallengeData m_Challenge;

	public override bool IsAchievementDone()
	{
		// m_Challenge must be assigned in the asset.
		return SingletonMB<SaveManager>.Instance.HasPassedChallenge(m_Challenge.m_SaveId);
	}
}
