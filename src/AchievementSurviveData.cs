/*
 * Achievement asset that is done when GameManager's elapsedTime reaches m_TimeToSurvive; its texts
 * put that threshold in place of "%".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementSurviveData", menuName = "Keeper data/Achievements/Survive")]
public class AchievementSurviveData : AchievementData
{
	public float m_TimeToSurvive;

	public override bool IsAchievementDone()
	{
		return SingletonMB<GameManager>.Instance.elapsedTime >= m_TimeToSurvive;
	}

	public override string GetLockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LockedMessageId);
		// float.ToString follows the current culture and drops trailing zeros, so 30 prints as
		// "30" and 2.5 may print as "2.5" or "2,5".
		return text.Replace("%", m_TimeToSurvive.ToString());
	}

	public override string GetUnlockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_UnlockedMessageId);
		return text.Replace("%", m_TimeToSurvive.ToString());
	}
}
