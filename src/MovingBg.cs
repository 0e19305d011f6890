/*
 * Animates a background through a looping list of colours and shows a stage number. Each cycle
 * sets the top to the next colour and the bottom to the current one, and parks the clouds at the
 * top point. After m_ChangeRate seconds, the clouds slide down to the bottom point over
 * m_TransitionDuration, and then the index and number advance. GameManager phase events drive it:
 * the main menu resets it, the game phase starts the loop, and either end phase stops the loop.
 */
#region Using Directives
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion

public class MovingBg : MonoBehaviour
{
    #region Variables Declaration
    
    public float m_ChangeRate = 5;
    public float m_TransitionDuration = 3;
 
    public Transform    m_TopPoint;
    public Transform    m_BottomPoint;
    public MeshRenderer m_Top;
    public MeshRenderer m_Clouds;
    public MeshRenderer m_Bottom;
    public TextMesh     m_NumberText;
    public List<Color>  m_Colors;

    private int m_ColorIndex;
    private int m_Number;
    private Coroutine m_Coroutine;
    private GameManager m_GameManager;
    private Transform m_CloudsTr;
    #endregion
    #region Monobehaviour Methods

    void Awake()
    {
        m_CloudsTr = m_Clouds.transform;
        m_GameManager = SingletonMB<GameManager>.Instance;

        // Init runs here so the background is set before the first phase event arrives.
        Init();

        m_GameManager.onPhaseChanged += OnPhaseChanged;
    }

    #endregion
    #region Public Methods

    void OnPhaseChanged(GamePhase _GamePhase)
    {
        switch (_GamePhase)
        {
            case GamePhase.MAIN_MENU: 
                Init();
                break;
            case GamePhase.GAME:
                // The handle is kept so the end phases can stop this coroutine.
                m_Coroutine = StartCoroutine(Animate());
                break;
            case GamePhase.NORMAL_END:
                if (m_Coroutine != null)
                    StopCoroutine(m_Coroutine);
                break;
            case GamePhase.CHALLENGE_END:
                if (m_Coroutine != null)
                    StopCoroutine(m_Coroutine);
                break;
        }
    }

    #endregion
    #region Private Methods

    void Init()
    {
        m_ColorIndex = 0;
        m_Number = 1;
        m_NumberText.text = m_Number.ToString();
        // The reset shows the first colour on the bottom and the number 1, matching the first loop
        // pass.
        m_Bottom.material.color = m_Colors[0];

        m_CloudsTr.position = m_TopPoint.position;
    }

    IEnumerator Animate()
    {
        while(true)
        {
            Color oldColor = m_Colors[m_ColorIndex];

            // The index wraps. With three colours, index 2 is followed by 0.
            int nextIndex = m_ColorIndex + 1;
            if(nextIndex >= m_Colors.Count)
                nextIndex = 0;

            Color newColor = m_Colors[nextIndex];

            m_Top.material.color    = newColor;
            m_Bottom.material.color = oldColor;
            m_NumberText.text = m_Number.ToString();

            m_CloudsTr.position = m_TopPoint.position;

            yield return new WaitForSeconds(m_ChangeRate);

            float time = 0;
            while(time < 1.0f)
            {
                // time is normalised over the transition. With a 3-second duration, one frame of
                // 0.03 seconds adds 0.01. Lerp clamps, so the clouds end exactly at the bottom
                // point.
                time += Time.deltaTime / m_TransitionDuration;
                m_CloudsTr.position = Vector3.Lerp(m_TopPoint.position, m_BottomPoint.position, time);
                yield return null;
            }

            m_ColorIndex = nextIndex;
            // The new number only shows at the top of the next pass, together with the next pair
            // of colours.
            m_Number++;
        }
    }

    #endregion
}
