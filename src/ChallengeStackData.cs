/*
 * Challenge that is done once StackManager's live stackCount reaches m_StackToReach. It sets no
 * timer, and its text shows the target in place of "%".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengeStackData", menuName = "Keeper data/Challenges/Stack")]
public class ChallengeStackData : ChallengeData
{
	public int m_StackToReach;

	public override bool IsChallengeDone()
	{
		// The comparison with the target is inclusive.
		return SingletonMB<StackManager>.Instance.stackCount >= m_StackToReach;
	}

	public override string GetText()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LocId);
		return text.Replace("%", m_StackToReach.ToString());
	}
}
