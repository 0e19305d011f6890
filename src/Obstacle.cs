/*
 * An obstacle that starts frozen as a kinematic body. It becomes dynamic immediately or after
 * m_ActivationDelay, and can get a single push when it does. While active, it destroys itself once
 * it drifts past the camera bounds by Constants.c_GarbageSafeOffset on any side. Activate is
 * virtual, so subclasses can add to the switch.
 */
#region Using Directives
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion
#region Requirement(s)

[RequireComponent(typeof(Rigidbody2D))]

#endregion

public class Obstacle : MonoBehaviour
{
    #region Variables Declaration

    public bool  m_HasActivationDelay;
    public float m_ActivationDelay;

    public bool    m_HasForce;
    public Vector2 m_Force;
    public float   m_ForcePower;

    private bool m_IsActive;

    protected Transform   m_Transform;
    protected Rigidbody2D m_Rigidbody;
    protected MainCamera  m_MainCamera;

    #endregion
    #region Monobehaviour Methods

    void Awake()
    {
        m_Transform   = this.transform;
        m_Rigidbody   = this.GetComponent<Rigidbody2D>();
        m_MainCamera = SingletonMB<MainCamera>.Instance;

        // The body is frozen first so it holds still during any delay.
        Activate(false);
        if (m_HasActivationDelay)
            StartCoroutine(WaitAndActivate());
        else
            Activate(true);  
    }

    void Update()
    {
        if (!m_IsActive)
            return;

        // The out-of-bounds check only runs while active, so an obstacle still waiting on its
        // delay is never removed.
        if(m_Transform.position.x < m_MainCamera.minX - Constants.c_GarbageSafeOffset
        || m_Transform.position.x > m_MainCamera.maxX + Constants.c_GarbageSafeOffset
        || m_Transform.position.y < m_MainCamera.minY - Constants.c_GarbageSafeOffset
        || m_Transform.position.y > m_MainCamera.maxY + Constants.c_GarbageSafeOffset)
            Destroy(this.gameObject);
    }

    #endregion
    #region Private Methods

    IEnumerator WaitAndActivate()
    {
        yield return new WaitForSeconds(m_ActivationDelay);

        Activate(true);
    }

    virtual protected void Activate(bool _Activate)
    {
        m_IsActive = _Activate;
        // Inactive means kinematic, so physics does not move the body.
        m_Rigidbody.isKinematic = !_Activate;

        if(m_HasForce)
            m_Rigidbody.AddForce(m_Force.normalized * m_ForcePower);
    }

    #endregion
}
