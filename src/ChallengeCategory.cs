/// <summary>
/// The three challenge difficulties, from EASY, which is 0, to HARD, which is 2.
/// </summary>
public enum ChallengeCategory
{
	EASY,
	MEDIUM,
	HARD
}
