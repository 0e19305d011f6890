/// <summary>
/// Two skin kinds: CIRCLE is 0 and MONSTER is 1.
/// </summary>
public enum SkinCategory
{
	CIRCLE,
	MONSTER
}
