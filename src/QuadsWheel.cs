/*
 * Spins the object about the z axis at m_RotationSpeed degrees per second, independent of frame
 * rate.
 */
#region Using Directives
using UnityEngine;
#endregion

public class QuadsWheel : MonoBehaviour
{
    #region VARIABLES DECLARATION

    public float m_RotationSpeed;

    private Transform m_Transform;

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_Transform = this.transform;
    }

    void Update()
    {
        m_Transform.Rotate(Vector3.forward, m_RotationSpeed * Time.deltaTime);
    }

    #endregion
}
