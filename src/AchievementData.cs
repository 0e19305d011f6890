/*
 * Base achievement asset whose IsAchievementDone each subclass overrides with its own test.
 * m_SaveId keys its saved state, and m_CheckDuringGameplay allows it to be checked mid-round.
 */
using UnityEngine;

public class AchievementData : ScriptableObject
{
	public string m_SaveId;

	public string m_LockedMessageId;

	public string m_UnlockedMessageId;

	public bool m_CheckDuringGameplay;

	public virtual bool IsAchievementDone()
	{
		// A plain AchievementData is never reported done.
		return false;
	}

	public virtual string GetLockedMessage()
	{
		return SingletonMB<LocalizationManager>.Instance.GetText(m_LockedMessageId);
	}

	public virtual string GetUnlockedMessage()
	{
		return SingletonMB<LocalizationManager>.Instance.GetText(m_UnlockedMessageId);
	}
}
