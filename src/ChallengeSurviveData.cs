/*
 * Challenge that sets GameManager's remaining time to m_TimeToSurvive on start and is done once
 * elapsedTime reaches it; its text shows that duration in place of "%".
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengeSurviveData", menuName = "Keeper data/Challenges/Survive")]
public class ChallengeSurviveData : ChallengeData
{
	public float m_TimeToSurvive;

	public override void StartChallenge()
	{
		SingletonMB<GameManager>.Instance.SetRemainingTime(m_TimeToSurvive);
	}

	public override bool IsChallengeDone()
	{
		return SingletonMB<GameManager>.Instance.elapsedTime >= m_TimeToSurvive;
	}

	public override string GetText()
	{
		var text = SingletonMB<LocalizationManager>.Instance.GetText(m_LocId);
		// Float formatting follows the current culture, so 45.5 may print as "45,5".
		return text.Replace("%", m_TimeToSurvive.ToString());
	}
}
