/*
 * A physics piece that stays inert until the player touches it. It starts with no gravity and a
 * disabled collider, and the collider turns on when the piece becomes visible. A player touch
 * gives one hit effect and one point, activates the piece and can knock it away if the player is
 * powered. A piece touching an already activated piece also activates, so activation spreads
 * through contacts. Once active, it samples its height every 0.2 seconds to tell StackManager when
 * it comes to rest or falls again. Pushed past either side of the screen, it scores, plays effects
 * and is destroyed.
 */
#region Using Directives
using UnityEngine;
#endregion

public class PhysicActivator : MonoBehaviour
{
    #region VARIABLES DECLARATION

    public bool m_NeedToCount = true;
    public bool m_CanScore = true;

    private Transform   m_Transform;
    private SpriteRenderer m_Renderer;
    private Rigidbody2D m_Rigidbody;
    private Collider2D  m_Collider;
    private float m_GravityScale;
    private bool        m_HasCreatedEffect;
    private bool        m_HasBeenCounted;
    private bool        m_HasScored;
    private bool        m_HasSideScored;
    private bool        m_Stacked;
    private bool        m_Activated;

    private MainCamera m_MainCamera;
    private Player m_Player;
    private StackManager m_StackManager;
    private GameManager m_GameManager;

    private float m_LastCapturedY;
    private float m_PosCaptureTime;

    #endregion
    #region PROPERTIES

    public bool stacked
    {
        get { return m_Stacked; }
    }

    public bool activated
    {
        get { return m_Activated; }
    }

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_MainCamera = SingletonMB<MainCamera>.Instance;
        m_Player = SingletonMB<Player>.Instance;
        m_StackManager = SingletonMB<StackManager>.Instance;
        m_GameManager = SingletonMB<GameManager>.Instance;

        m_Transform = transform;
        m_Renderer = GetComponent<SpriteRenderer>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_Collider  = GetComponent<Collider2D>();

        m_Collider.enabled = false;
        // The designed gravity is saved and zeroed here, and Activate restores it.
        m_GravityScale = m_Rigidbody.gravityScale;
        m_Rigidbody.isKinematic = false;
        m_Rigidbody.gravityScale = 0;
        
        m_HasCreatedEffect = false;
        m_HasBeenCounted = false;
        // With scoring disabled, both score flags start as already scored, so no point is ever
        // given.
        m_HasScored = !m_CanScore;
        m_HasSideScored = !m_CanScore;
    }

    void Update()
    {
        if (!m_Activated)
            return;

        // Height is compared only every 0.2 seconds, so the checks below measure drop per sample
        // rather than per frame.
        if(Time.time - m_PosCaptureTime > 0.2f)
        {
            float varY = m_Transform.position.y - m_LastCapturedY;
            m_PosCaptureTime = Time.time;
            m_LastCapturedY = m_Transform.position.y;

            // Falling more than 0.5 between samples, for example a 0.6 drop, marks a stacked piece
            // as no longer stacked.
            if(m_Stacked && varY < -0.5f)
            {
                m_Stacked = false;
                m_StackManager.CountDown();
            }

            // A piece counts up at most once. This return also skips the side check, but only on
            // sampling frames.
            if (m_HasBeenCounted)
                return;
            
            // A drop under 0.1 per sample counts as resting. The first sample after Activate
            // compares against the activation height.
            if(!m_Stacked && varY > -0.1f)
            {
                m_Stacked = true;
                m_HasBeenCounted = true;
                m_StackManager.CountUp();
            }
        }

        if(!m_HasSideScored)
        {
            // The piece must go a full unit past the edge. The effect is placed on the edge itself
            // and points back into the screen.
            if(m_Transform.position.x < m_MainCamera.minX - 1)
            {
                m_HasSideScored = true;
                Vector3 pos = m_Transform.position;
                pos.x = m_MainCamera.minX;
                m_Player.CreateSideEffect(pos, Vector3.right);
                SingletonMB<ScoreView>.Instance.CreateScoreEffect(m_Transform.position);
                SingletonMB<GameManager>.Instance.AddScore(1);
                SingletonMB<SoundManager>.Instance.PlayOneShot("Object_OutOfScreen", 0.5f);
                Destroy(this.gameObject);
            }
            else if(m_Transform.position.x > m_MainCamera.maxX + 1)
            {
                m_HasSideScored = true;
                Vector3 pos = m_Transform.position;
                pos.x = m_MainCamera.maxX;
                m_Player.CreateSideEffect(pos, Vector3.left);
                SingletonMB<ScoreView>.Instance.CreateScoreEffect(m_Transform.position);
                SingletonMB<GameManager>.Instance.AddScore(1);
                SingletonMB<SoundManager>.Instance.PlayOneShot("Object_OutOfScreen", 0.5f);
                Destroy(this.gameObject);
            }
        }
    }

    void OnDestroy()
    {
        // This keeps the StackManager count balanced when a stacked piece is removed for any
        // reason.
        if(m_Stacked)
            m_StackManager.CountDown();
    }

    void OnBecameVisible()
    {
        if (m_Collider != null)
            m_Collider.enabled = true;
    }

    void OnCollisionEnter2D(Collision2D _Collision)
    {
        // Contact data can be empty, and index 0 is read below.
        if (_Collision.contacts.Length == 0)
            return;

        this.Collision(_Collision.gameObject.tag.Equals("Player"), _Collision.contacts[0].point, _Collision.contacts[0].normal, _Collision.transform.GetComponent<PhysicActivator>());
    }

    void OnCollisionStay2D(Collision2D _Collision)
    {
        if (_Collision.contacts.Length == 0)
            return;

        // Stay contacts also route here, so a piece resting against an activated one still
        // activates, and a player in contact keeps sending the touch message.
        this.Collision(_Collision.gameObject.tag.Equals("Player"), _Collision.contacts[0].point, _Collision.contacts[0].normal, _Collision.transform.GetComponent<PhysicActivator>());
    }

    #endregion
    #region PUBLIC METHODS

    public void Collision(bool _ByPlayer, Vector3 _Point, Vector3 _Normal, PhysicActivator _OtherActivator)
    {
        if(_ByPlayer)
        {
            if (!m_HasCreatedEffect)
            {
                m_HasCreatedEffect = true;
                m_Player.CreateHitEffect(_Point, -_Normal);
            }

            if(!m_HasScored)
            {
                m_HasScored = true;
                SingletonMB<GameManager>.Instance.AddScore(1);
                SingletonMB<ScoreView>.Instance.CreateScoreEffect(_Point);
            }
            // Activation is checked before the message so that receivers see an already activated
            // piece.
            if(!m_Activated)
                Activate();
            // The message is sent to every component on this GameObject. For example, LeftRight
            // removes itself on it. With no receiver it does nothing.
            SendMessage("OnPlayerTouched", SendMessageOptions.DontRequireReceiver);
            
            if(m_Player.isPowered)
            {
                // Used to prevent player mass modifier messing with iphone physics bounce
                m_Collider.enabled = false;
                // Scaling by mass gives every piece the same change in speed however heavy it is.
                m_Rigidbody.AddForce((m_Transform.position - m_Player.transform.position).normalized * 1500 * m_Rigidbody.mass);
            }
        }
        else
        {
            if (_OtherActivator == null)
                return;

            if (m_Activated)
                return;

            // Activation spreads only from a piece already activated. Two inert pieces touching
            // stay inert.
            if(_OtherActivator.activated)
                Activate();
        }
    }

    public void Activate()
    {
        m_PosCaptureTime = Time.time;
        m_LastCapturedY = m_Transform.position.y;
        // Detaching from the parent stops the piece from following its parent's motion once
        // physics takes over.
        m_Transform.parent = null;
        m_Rigidbody.gravityScale = m_GravityScale;
        m_Activated = true;
    }

    #endregion
}
