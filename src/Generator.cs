/*
 * Spawns obstacle prefabs at this object's position every m_GenerationRate seconds, starting at
 * once or after m_Delay. Each spawn either picks a random list entry or walks the list in order
 * and wraps back to the first.
 */
#region Using Directives
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion

public class Generator : MonoBehaviour
{
    #region Variables Declaration

    public bool m_PickRandomly;
    public bool m_HasDelay;
    public float m_Delay;
    public float m_GenerationRate;

    public List<Obstacle> m_Obstacles;
    private int m_Index;
    
    private Transform m_Transform;

    #endregion
    #region Monobehaviour Methods

    void Awake()
    {
        m_Index = 0;
        m_Transform = this.transform;

        if (m_HasDelay)
            StartCoroutine(WaitAndLaunch());
        else
            Launch();
    }

    #endregion
    #region Private Methods

    IEnumerator WaitAndLaunch()
    {
        yield return new WaitForSeconds(m_Delay);

        Launch();
    }

    void Launch()
    {
        // Generate is called by name, first immediately and then every m_GenerationRate seconds.
        InvokeRepeating("Generate", 0, m_GenerationRate);
    }

    void Generate()
    {
        if (m_PickRandomly)
            m_Index = Random.Range(0, m_Obstacles.Count);

        Instantiate(m_Obstacles[m_Index], m_Transform.position, Quaternion.identity);

        if(!m_PickRandomly)
        {
            // Cycling through three obstacles gives indices 0, 1, 2, 0, and so on.
            m_Index++;
            if (m_Index >= m_Obstacles.Count)
                m_Index = 0;
        }
    }

    #endregion
}
