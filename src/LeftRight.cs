/*
 * Sweeps the object horizontally between the camera edges along m_Curve. The edges are inset by
 * half a unit, and each sweep lasts m_Duration before the direction flips. Sweeping starts when a
 * renderer becomes visible. A player touch removes this component, which leaves the object where
 * it stopped.
 */
#region Using Directives
using UnityEngine;
#endregion

public class LeftRight : MonoBehaviour, IActivable
{
    #region VARIABLES DECLARATION

    public float m_Duration = 0.5f;
    public AnimationCurve m_Curve;

    private bool m_IsActive;
    private float m_MinX;
    private float m_MaxX;
    private bool m_LeftToRight;

    private float m_Time;
    private Vector3 m_PosBuffer;

    private Transform m_Transform;
    private MainCamera m_MainCamera;

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_Transform = transform;

        m_MainCamera = SingletonMB<MainCamera>.Instance;
        m_LeftToRight = true;
    }

    void Start()
    {
        // Bounds are inset by 0.5 on each side. For example, a camera minX of -3 gives m_MinX
        // -2.5.
        m_MinX = m_MainCamera.minX + 0.5f;
        m_MaxX = m_MainCamera.maxX - 0.5f;
    }

    void Update()
    {
        if (!m_IsActive)
            return;

        float t = (Time.time - m_Time) / m_Duration;
        // At the end of a sweep, the timer restarts and the direction flips, and this frame does
        // no move.
        if(t >= 1.0f)
        {
            m_Time = Time.time;
            m_LeftToRight = !m_LeftToRight;
            return;
        }
        m_PosBuffer = m_Transform.position;
        if(m_LeftToRight)
        {
            // The curve shapes the easing. The Lerp input is t mapped through m_Curve, not raw
            // time.
            m_PosBuffer.x = Mathf.Lerp(m_MinX, m_MaxX, m_Curve.Evaluate(t));
        }
        else
        {
            m_PosBuffer.x = Mathf.Lerp(m_MaxX, m_MinX, m_Curve.Evaluate(t));
        }

        m_Transform.position = m_PosBuffer;
    }

    void OnBecameVisible()
    {
        Activate();
    }

    #endregion
    #region HANDLER METHODS

    void OnPlayerTouched()
    {
        // Destroying this component alone stops the motion but keeps the GameObject in the scene.
        Destroy(this);
    }

    #endregion
    #region INTERFACE IMPLEMENTATION

    public void Activate()
    {
        m_IsActive = true;

        m_PosBuffer = m_Transform.position;

        // Restarting the timer makes each activation begin a sweep from t = 0 in the current
        // direction.
        m_Time = Time.time;
    }

    public void Desactivate()
    {
        m_IsActive = false;
    }

    #endregion
}
