/*
 * Fills an area above this object with a random number of non-overlapping balls. Each ball gets a
 * random radius and becomes a child of this object. Positions use a world x within ±m_XOffset and
 * a y from this object up to m_YOffset above it. Accepted circles are stored so each new ball can
 * be tested against all earlier ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomBalls : MonoBehaviour 
{
    #region VARIABLES DECLARATION

	public GameObject m_BallPrefab;

    public int m_MinBallCount = 10;
    public int m_MaxBallCount = 20;

    public float m_MinRadius = 0.3f;
    public float m_MaxRadius = 2.5f;

    public float m_XOffset = 2.5f;
    public float m_YOffset = 5.0f;

    public struct Circle
    {
        public Vector3 m_Pos;
        public float   m_Radius;
    }

    private List<Circle> m_ChosenCircles;

    private Transform m_Transform;
    private Vector3   m_PosBuffer;
    private Vector2   m_SizeBuffer;

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_Transform = transform;

        m_PosBuffer  = Vector3.zero;
        m_SizeBuffer = Vector2.zero;

        m_ChosenCircles = new List<Circle>();

        GenerateBalls();
    }

    #endregion
    #region PRIVATE METHODS

    void GenerateBalls()
    {
        // The integer range excludes the max, so the defaults give 10 to 19 balls.
        int ballCount = Random.Range(m_MinBallCount, m_MaxBallCount);
        for (int i = 0; i < ballCount; ++i)
        {
            bool valid = true;
            float radius = 0;

            // A new position and radius are drawn until the candidate clears every ball already
            // placed.
            do 
            {
                valid = true;
                
                m_PosBuffer.x = Random.Range(-m_XOffset, m_XOffset);
                m_PosBuffer.y = Random.Range(m_Transform.position.y, m_Transform.position.y + m_YOffset);

                radius = Random.Range(m_MinRadius, m_MaxRadius);
                for (int n = 0; n < m_ChosenCircles.Count; ++n)
                {
                    // Circles overlap when their centres are closer than the sum of their radii.
                    // Radii 1 and 0.5 need centres at least 1.5 apart.
                    if ((m_PosBuffer - m_ChosenCircles[n].m_Pos).magnitude < radius + m_ChosenCircles[n].m_Radius)
                    {
                        // Jumping n to Count ends the scan at the first overlap.
                        n = m_ChosenCircles.Count;
                        valid = false;
                    }
                }
            } while (!valid);

            // The sprite is sized to the diameter, and the collider below uses the radius, so both
            // match.
            m_SizeBuffer.Set(radius * 2, radius * 2);
            
            GameObject ball = Instantiate(m_BallPrefab, m_PosBuffer, m_BallPrefab.transform.rotation);
            ball.transform.parent = m_Transform;
            SpriteRenderer renderer = ball.GetComponent<SpriteRenderer>();
            CircleCollider2D collider = ball.GetComponent<CircleCollider2D>();

            renderer.size = m_SizeBuffer;
            collider.radius = radius;

            Circle circle = new Circle();
            circle.m_Pos    = m_PosBuffer;
            circle.m_Radius = radius;
            m_ChosenCircles.Add(circle);
        }
    }

    #endregion
}
