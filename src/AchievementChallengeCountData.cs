/*
 * Achievement asset that counts as done once the saved number of passed challenges reaches
 * m_ChallengeCount, and puts that threshold into its locked and unlocked texts.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementChallengeCountData", menuName = "Keeper data/Achievements/ChallengeCount")]
public class AchievementChallengeCountData : AchievementData
{
	public int m_ChallengeCount;

	public override bool IsAchievementDone()
	{
		// The comparison is inclusive, so with m_ChallengeCount at 5 a saved count of exactly 5
		// already completes it.
		return SingletonMB<SaveManager>.Instance.GetPassedChallengeCount() >= m_ChallengeCount;
	}

	public override string GetLockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LockedMessageId);
		// Replace swaps every "%" in the localized text, so "Pass % challenges" becomes "Pass 5
		// challenges".
		return text.Replace("%", m_ChallengeCount.ToString());
	}

	public override string GetUnlockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_UnlockedMessageId);
		return text.Replace("%", m_ChallengeCount.ToString());
	}
}
