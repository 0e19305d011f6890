/*
 * Builds rows of randomly picked shape prefabs above this object. Each row holds a random number
 * of shapes at random x within ±m_XOffset, with random y jitter and tilt. Rows repeat every
 * m_LineHeight until the row offset passes m_YOffset, and every shape becomes a child of this
 * object.
 */
#region Using Directives
using System.Collections.Generic;
using UnityEngine;
#endregion

public class RandomShapes : MonoBehaviour
{
    #region VARIABLES DECLARATION

    public List<GameObject> m_ShapePrefabs;
    
    public float m_XOffset = 2.5f;
    public float m_YOffset = 5.0f;
    public float m_MaxAngle = 20;
    public float m_LineHeight = 0.5f;
    public float m_MaxYRand = 0.5f;
    
    public int m_MinShapePerLine = 1;
    public int m_MaxShapePerLine = 5;

    private float m_LineY;

    private Transform m_Transform;
    private Vector3 m_PosBuffer;

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_Transform = transform;

        m_PosBuffer = Vector3.zero;

        GenerateShapes();
    }

    #endregion
    #region PRIVATE METHODS

    void GenerateShapes()
    {
        do
        {
            // The integer range excludes the max, so the defaults give 1 to 4 shapes per row.
            int shapeCount = Random.Range(m_MinShapePerLine, m_MaxShapePerLine);
            for (int i = 0; i < shapeCount; ++i)
            {
                // Any list entry can be picked, independently for each shape.
                GameObject shapePrefab = m_ShapePrefabs[Random.Range(0, m_ShapePrefabs.Count)];
                m_PosBuffer.Set(Random.Range(-m_XOffset, m_XOffset), m_Transform.position.y + m_LineY + Random.Range(0, m_MaxYRand), 0);
                
                GameObject shape = Instantiate<GameObject>(shapePrefab, m_PosBuffer, shapePrefab.transform.rotation);
                // Each shape gets a random tilt of ±m_MaxAngle degrees, replacing the prefab's own
                // rotation.
                shape.transform.rotation = Quaternion.AngleAxis(Random.Range(-m_MaxAngle, m_MaxAngle), Vector3.forward);
                shape.transform.parent = m_Transform;
            }

            m_LineY += m_LineHeight;

        } while (m_LineY <= m_YOffset);
    }

    #endregion
}
