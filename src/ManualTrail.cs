using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The creature's trail: each frame its position joins the LineRenderer's points, and the older
/// points move down by offset units a second.
/// </summary>
public class ManualTrail : MonoBehaviour
{
	private const int c_MaxPoints = 30;

	public float m_Offset;

	private List<Vector3> m_Points = new List<Vector3>();

	private LineRenderer m_Line;

	public float offset
	{
		get { return m_Offset; }
		set { m_Offset = value; }
	}

	void Awake()
	{
		m_Line = GetComponent<LineRenderer>();
	}

	void Update()
	{
		for(int tI = 0; tI < m_Points.Count; tI++)
		{
			m_Points[tI] += Vector3.down * (m_Offset * Time.deltaTime);
		}
		m_Points.Add(transform.position);
		if(m_Points.Count > c_MaxPoints)
		{
			m_Points.RemoveAt(0);
		}

		m_Line.positionCount = m_Points.Count;
		for(int tI = 0; tI < m_Points.Count; tI++)
		{
			m_Line.SetPosition(tI, m_Points[tI]);
		}
	}

	public void Reset()
	{
		m_Points.Clear();
	}
}
