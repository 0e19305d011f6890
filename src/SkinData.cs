using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skin unlocked once all its achievements are done.
/// </summary>
public class SkinData : ScriptableObject
{
	public int m_Index;

	public string m_SaveId;

	public Sprite m_SkinImage;

	public List<AchievementData> m_Achievements;
}
