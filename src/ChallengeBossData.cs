/*
 * Challenge that spawns a boss prefab and pauses pattern generation while it runs. It is done when
 * the boss's life is zero or below, and EndChallenge removes the boss and resumes generation.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengeBossData", menuName = "Keeper data/Challenges/Boss")]
public class ChallengeBossData : ChallengeData
{
	public GameObject m_BossPrefab;

	/// <summary>
	/// Set by StartChallenge and kept on the asset, so StartChallenge must run before
	/// IsChallengeDone or EndChallenge.
	/// </summary>
	private GameObject m_BossInstance;

	private Boss m_Boss;

	public override void StartChallenge()
	{
		// The boss is placed at the prefab's own stored position, with no rotation.
		m_BossInstance = Instantiate(m_BossPrefab, m_BossPrefab.transform.position, Quaternion.identity);
		m_Boss = m_BossInstance.GetComponent<Boss>();

		// Stop generation
		SingletonMB<PatternGenerator>.Instance.EnableGeneration(false);
	}

	public override void EndChallenge()
	{
		Destroy(m_BossInstance);

		// Enable generation
		SingletonMB<PatternGenerator>.Instance.EnableGeneration(true);
	}

	public override bool IsChallengeDone()
	{
		return m_Boss.life <= 0;
	}
}
