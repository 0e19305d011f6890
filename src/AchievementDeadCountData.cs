/*
 * Achievement asset that is done once the saved death count reaches m_DeadCount; its locked and
 * unlocked texts show that threshold in place of "%".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementDeadCountData", menuName = "Keeper data/Achievements/DeadCount")]
public class AchievementDeadCountData : AchievementData
{
	public int m_DeadCount;

	public override bool IsAchievementDone()
	{
		// The comparison is inclusive, so an m_DeadCount of 10 is met at the tenth recorded death.
		return SingletonMB<SaveManager>.Instance.GetDeadCount() >= m_DeadCount;
	}

	public override string GetLockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LockedMessageId);
		return text.Replace("%", m_DeadCount.ToString());
	}

	public override string GetUnlockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_UnlockedMessageId);
		return text.Replace("%", m_DeadCount.ToString());
	}
}
