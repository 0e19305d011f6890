/*
 * Achievement asset that is done when the current GameManager score reaches m_ScoreToReach; its
 * texts put that target in place of "%".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementPointData", menuName = "Keeper data/Achievements/Point")]
public class AchievementPointData : AchievementData
{
	public int m_ScoreToReach;

	public override bool IsAchievementDone()
	{
		// This reads the running round score rather than saved data, so it can fire mid-round when
		// m_CheckDuringGameplay is set.
		return SingletonMB<GameManager>.Instance.score >= m_ScoreToReach;
	}

	public override string GetLockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LockedMessageId);
		return text.Replace("%", m_ScoreToReach.ToString());
	}

	public override string GetUnlockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_UnlockedMessageId);
		return text.Replace("%", m_ScoreToReach.ToString());
	}
}
