/*
 * Base challenge asset: StartChallenge and EndChallenge are empty hooks, a plain instance is never
 * reported done, and GetText returns the localized m_LocId text unchanged.
 */
using UnityEngine;

public class ChallengeData : ScriptableObject
{
	public int m_Index;

	public string m_LocId;

	public string m_SaveId;

	public int m_Reward;

	public bool m_DisplayTime;

	public bool m_DisplayScore;

	/// <summary>
	/// The three set names default to "Default" when an asset leaves them unset.
	/// </summary>
	public string m_SpecialSet = "Default";

	public string m_PatternSet = "Default";

	public string m_BackgroundSet = "Default";

	public virtual void StartChallenge()
	{
		
	}

	public virtual void EndChallenge()
	{

	}

	public virtual bool IsChallengeDone()
	{
		return false;
	}

	public virtual string GetText()
	{
		return SingletonMB<LocalizationManager>.Instance.GetText(m_LocId);
	}
}
