/*
 * Achievement asset that is done when StackManager's live stackCount reaches m_StackCount; its
 * locked and unlocked texts replace "%" with m_StackCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementStackData", menuName = "Keeper data/Achievements/Stack")]
public class AchievementStackData : AchievementData
{
	public int m_StackCount;

	public override bool IsAchievementDone()
	{
		// The comparison is inclusive, so an m_StackCount of 20 is met as soon as stackCount hits
		// 20.
		return SingletonMB<StackManager>.Instance.stackCount >= m_StackCount;
	}

	public override string GetLockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LockedMessageId);
		// Every "%" in the text gets the same number.
		return text.Replace("%", m_StackCount.ToString());
	}

	public override string GetUnlockedMessage()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_UnlockedMessageId);
		return text.Replace("%", m_StackCount.ToString());
	}
}
