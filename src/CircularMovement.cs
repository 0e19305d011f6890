using UnityEngine;

/// <summary>
/// While enabled, moves its object round the local position it started at.
/// </summary>
public class CircularMovement : MonoBehaviour
{
	private const float c_Radius = 0.1f;
	private const float c_Speed = 2f;

	private Vector3 m_Center;
	private Transform m_Transform;

	void Awake()
	{
		m_Transform = transform;
		m_Center = m_Transform.localPosition;
	}

	void Update()
	{
		float tAngle = Time.time * c_Speed;
		m_Transform.localPosition = m_Center + new Vector3(Mathf.Cos(tAngle), Mathf.Sin(tAngle), 0f) * c_Radius;
	}
}
