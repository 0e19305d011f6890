/*
 * Builds a random field of tilted quads in rows above this object. Starting at its y, each row
 * holds a random number of quads at random x within ±m_XOffset, with small random y jitter and
 * rotation. Rows repeat every m_LineHeight until the row offset passes m_YOffset. If enabled, each
 * quad gets one random size applied to both its sprite and its box collider.
 */
using UnityEngine;

public class RandomQuads : MonoBehaviour
{
    #region VARIABLES DECLARATION

    public GameObject m_QuadPrefab;

    public float m_XOffset = 2.5f;
    public float m_YOffset = 5.0f;
    public float m_MaxAngle = 20;
    public float m_LineHeight = 0.5f;
    public float m_MaxYRand = 0.5f;

    public int m_MinQuadPerLine = 1;
    public int m_MaxQuadPerLine = 5;

    public bool m_RandomizeSize;
    public float m_MinXSize;
    public float m_MaxXSize;
    public float m_MinYSize;
    public float m_MaxYSize;

    private float m_LineY;

    private Transform m_Transform;
    private Vector3   m_PosBuffer;

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_Transform = transform;

        m_PosBuffer = Vector3.zero;

        GenerateQuads();
    }

    #endregion
    #region PRIVATE METHODS

    void GenerateQuads()
    {
        do
        {
            // The integer range excludes the max, so the defaults give 1 to 4 quads per row.
            int quadCount = Random.Range(m_MinQuadPerLine, m_MaxQuadPerLine);
            for (int i = 0; i < quadCount; ++i)
            {
                m_PosBuffer.Set(Random.Range(-m_XOffset, m_XOffset), m_Transform.position.y + m_LineY + Random.Range(0, m_MaxYRand), 0);

                GameObject quad = Instantiate<GameObject>(m_QuadPrefab, m_PosBuffer, m_QuadPrefab.transform.rotation);
                // This replaces the prefab rotation given to Instantiate with a random tilt of
                // ±m_MaxAngle degrees.
                quad.transform.rotation = Quaternion.AngleAxis(Random.Range(-m_MaxAngle, m_MaxAngle), Vector3.forward);
                if(m_RandomizeSize)
				{
					SpriteRenderer renderer = quad.GetComponent<SpriteRenderer>();
					BoxCollider2D  collider = quad.GetComponent<BoxCollider2D>();
					Vector2 size = new Vector2(Random.Range(m_MinXSize, m_MaxXSize), Random.Range(m_MinYSize, m_MaxYSize));
					renderer.size = size;
					// Giving the same size to renderer and collider keeps the visible and physical
					// shapes equal.
					collider.size = size;
				}
				quad.transform.parent = m_Transform;
            }
            
            // With height 0.5 and offset 5, rows sit at 0, 0.5 and so on up to 5, which makes 11
            // rows. The loop stops once m_LineY reaches 5.5.
            m_LineY += m_LineHeight;

        } while (m_LineY <= m_YOffset);
    }

    #endregion
}
