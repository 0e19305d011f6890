/*
 * Destroys its object once it leaves a box around the camera view. The bounds are fixed at Awake
 * from the camera edges: fixed offsets on the sides and bottom, and 20 units above the top. It
 * also listens to GameManager phases: an end phase removes the collider, and SAVE_ME destroys the
 * object.
 */
#region Using Directives
using UnityEngine;
#endregion

public class OutSelfDestruct : MonoBehaviour
{
    #region Variables Declaration

    private float m_UpOutY;
    private float m_OutY;
    private float m_MinOutX;
    private float m_MaxOutX;

    private Transform m_Transform;

    #endregion
    #region Monobehaviour Methods

    void Awake ()
    {
        m_Transform = this.transform;

        m_MinOutX = SingletonMB<MainCamera>.Instance.minX - Constants.c_XDestructOffset;
        m_MaxOutX = SingletonMB<MainCamera>.Instance.maxX + Constants.c_XDestructOffset;
        m_OutY    = SingletonMB<MainCamera>.Instance.minY - Constants.c_YDestructOffset;
        // The wide margin above lets objects sit well above the view without being removed.
        m_UpOutY  = SingletonMB<MainCamera>.Instance.maxY + 20;

        SingletonMB<GameManager>.Instance.onPhaseChanged += OnGamePhaseChanged;
    }

    void OnDestroy()
    {
        // The Unity null check covers a GameManager already destroyed during teardown.
        if(SingletonMB<GameManager>.Instance != null)
            SingletonMB<GameManager>.Instance.onPhaseChanged -= OnGamePhaseChanged;
    }

    void Update()
    {
        if(m_Transform.position.x < m_MinOutX
        || m_Transform.position.x > m_MaxOutX
        || m_Transform.position.y < m_OutY
        || m_Transform.position.y > m_UpOutY)
            Destroy(this.gameObject);
    }

    #endregion
    #region Private Methods

    void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        if(_GamePhase == GamePhase.NORMAL_END
        || _GamePhase == GamePhase.CHALLENGE_END)
            Destroy(this.GetComponent<Collider2D>());
        else if(_GamePhase == GamePhase.SAVE_ME)
            Destroy(this.gameObject);
    }

    #endregion
}
