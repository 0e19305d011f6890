/*
 * Moves a pattern straight down at a speed fixed when it spawns. The speed rises with the current
 * score and is scaled by a multiplier shared by all patterns. The pattern destroys itself on the
 * SAVE_ME or either end phase, and unsubscribes when destroyed.
 */
#region Using Directives
using UnityEngine;
#endregion

public class Pattern : MonoBehaviour
{
    #region VARIABLES DECLARATION

    /// <summary>
    /// Static, so one change affects every pattern at once, including those already moving.
    /// </summary>
    public static float s_SpeedMultiplier = 1.0f;

    public float m_Height = 5;
    public float m_NextDelay;
    public int m_MinScore = -1; 
    public int m_MaxScore = -1;
    public int m_Probability = 1; 

    private Vector3 m_MovingOffset;
    private Player  m_Player;
    private Transform m_Transform;
    private Transform m_Target;
    private GameManager m_GameManager;

    #endregion
    #region MONOBEHAVIOUR METHODS

    void Awake()
    {
        m_Transform = transform;
        m_Target    = SingletonMB<DieZone>.Instance.transform;
        m_Player  = SingletonMB<Player>.Instance;
        m_GameManager = SingletonMB<GameManager>.Instance;

        // Speed ramps from base to max as the score goes from 0 to 500. A score of 250 gives the
        // midpoint, and any score above 500 stays at max.
        float speed    = Mathf.Lerp(Constants.c_BaseSpeed, Constants.c_MaxSpeed, Mathf.Clamp01(m_GameManager.score / 500.0f));
        m_MovingOffset = new Vector3(0, -speed);

        m_GameManager.onPhaseChanged += OnPhaseChanged;
    }

    void OnDestroy()
    {
        if(m_GameManager != null)
            m_GameManager.onPhaseChanged -= OnPhaseChanged;
    }

    #endregion
    #region PRIVATE METHODS

    void OnPhaseChanged(GamePhase _GamePhase)
    {
        if(_GamePhase == GamePhase.SAVE_ME
        || _GamePhase == GamePhase.NORMAL_END
        || _GamePhase == GamePhase.CHALLENGE_END)
            Destroy(this.gameObject);
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so movement is steady per
        // physics tick.
        m_Transform.position += m_MovingOffset * s_SpeedMultiplier * Time.deltaTime;
    }

    #endregion
}
