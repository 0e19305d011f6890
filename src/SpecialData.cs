using UnityEngine;

/// <summary>
/// Materials and trail colours of a special set, loaded from Data/Special/NAME/Special.
/// </summary>
public class SpecialData : ScriptableObject
{
	public Material m_PlayerMaterial;

	public Material m_BubbleMaterial;

	public Material m_MonsterMaterial;

	public Color m_MonsterTrailStartColor;

	public Color m_MonsterTrailEndColor;
}
