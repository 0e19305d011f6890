/*
 * Asset that holds two color lists plus a change rate and a transition duration; it has fields
 * only and no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BackgroundData", menuName = "Keeper data/Background")]
public class BackgroundData : ScriptableObject
{
	public float m_ChangeRate;

	public float m_TransitionDuration;

	public List<Color> m_FirstColors;

	public List<Color> m_SecondColors;
}
