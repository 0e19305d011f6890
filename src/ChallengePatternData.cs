/*
 * Asset that holds a list of pattern prefabs; it has no create-menu entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengePatternData : ScriptableObject
{
	public List<GameObject> m_Patterns;
}
