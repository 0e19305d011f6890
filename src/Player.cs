/*
 * Moves a circle that follows a finger or mouse drag measured from where the press started, pushes
 * physics objects it sweeps through, and spawns hit effects, sounds and haptics when asked. Update
 * reads press and release and computes a clamped target in ComputeTargetPos. FixedUpdate eases a
 * buffered position toward that target, circle-casts along the step and moves the rigidbody there.
 * GameManager phase changes reset the circle to its start point when play begins, and run a 0.2
 * second shrink when a round ends. Grow scales sprite and collider together, and CreateHitEffect
 * scales its output by the length of the last step.
 */
using UnityEngine;

public class Player : SingletonMB<Player>
{
    /// <summary>
    /// Multiplies pointer travel: with 1.2, dragging 1 world unit moves the target 1.2 units.
    /// </summary>
    public float m_AmpFactor = 1.2f;
    /// <summary>
    /// Doubled once in Awake and then used as the Lerp factor in FixedUpdate. Lerp clamps it to
    /// 0..1, so 0.5 becomes 1 and the circle reaches its target in a single physics step.
    /// </summary>
    public float m_Sensibility = 0.5f;
    /// <summary>
    /// Radius of the sweep in FixedUpdate, kept apart from the collider radius that Grow sets.
    /// </summary>
    public float m_Radius = 0.5f;
    public GameObject m_HitEffect;
    public GameObject m_SideHitEffect;
    public GameObject m_HeavyHitEffect;
    public GameObject m_HitPowerEffect;
    public GameObject m_TriangleEffect;
    public AnimationCurve m_YCurve;

    private bool m_IsPlaying = false;
    private bool m_IsDying = false;
    private Vector3 m_StartPos;
    /// <summary>
    /// Time.time when the end-of-round shrink began.
    /// </summary>
    private float m_Time;

    private Vector2 m_BaseSize;
    /// <summary>
    /// Pointer world position and circle position captured at press. ComputeTargetPos offsets from
    /// both, and both are rebased whenever the target is clamped.
    /// </summary>
    private Vector3 m_InputPos;
    private Vector3 m_BasePos;
    private Vector3 m_TargetPos = Vector3.zero;
    private bool m_IsDown;
    /// <summary>
    /// Length of the last FixedUpdate step. It gates pushing objects and sets the sound, effect
    /// size and particle force in CreateHitEffect.
    /// </summary>
    private float m_InputForce;

    /// <summary>
    /// Scale on the base sprite size, kept so play resets and the end shrink start from the grown
    /// size.
    /// </summary>
    private float m_GrowPercent = 1f;
    private float m_SpeedModifier = 1f;

    private bool m_IsPowered;
    private bool m_ComboStarted;
    private int m_ComboCount;

    /// <summary>
    /// When true, the target is clamped to the camera bounds and kept above the die zone. When
    /// false, y follows m_YCurve and the circle tilts.
    /// </summary>
    private bool m_FullControl;

    // Cached components
    private Transform m_Transform;
    private SpriteRenderer m_Renderer;
    private CircleCollider2D m_Collider;
    private Transform m_DieZoneTr;
    private Rigidbody2D m_Rigidbody;
    private HapticFeedback m_HapticFeedback;
    private SaveManager m_SaveManager;
    private SoundManager m_SoundManager;

    /// <summary>
    /// Position the physics step eases from and moves the rigidbody to, so each sweep starts at the
    /// last commanded position.
    /// </summary>
    private Vector3 m_PosBuffer;
    private MainCamera m_MainCamera;
    private GameManager m_GameManager;
    private Camera m_Camera;

    private int m_Mask;

    public bool isPowered
    {
        get
        {
            return m_IsPowered;
        }
    }

    public bool comboStarted
    {
        get
        {
            return m_ComboStarted;
        }
    }

    private void Awake()
    {
        m_IsPlaying = false;
        m_TargetPos = Vector3.zero;

        m_Transform = transform;
        m_StartPos = m_Transform.position;
        m_Renderer = GetComponent<SpriteRenderer>();
        // Hidden until a GAME or CONTINUE_GAME phase shows it.
        m_Renderer.enabled = false;
        m_Collider = GetComponent<CircleCollider2D>();

        // Captured before any Grow, so every later size is scaled from the authored size.
        m_BaseSize = m_Renderer.size;

        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_DieZoneTr = SingletonMB<DieZone>.Instance.transform;
        m_HapticFeedback = SingletonMB<HapticFeedback>.Instance;
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_SoundManager = SingletonMB<SoundManager>.Instance;

        m_PosBuffer = m_Transform.position;
        m_MainCamera = SingletonMB<MainCamera>.Instance;

        m_Camera = m_MainCamera.GetComponent<Camera>();

        // Every layer except Player, so the sweep in FixedUpdate does not report the circle's own
        // collider.
        m_Mask = ~(1 << LayerMask.NameToLayer("Player"));

        // Done only here, so the inspector value is half the Lerp factor actually used.
        m_Sensibility *= 2;

        SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
    }

    private void Start()
    {
        m_FullControl = true;
    }

    /// <summary>
    /// Any phase other than GAME or CONTINUE_GAME stops input and movement. The two end phases also
    /// start the shrink handled at the top of Update.
    /// </summary>
    private void OnPhaseChanged(GamePhase _GamePhase)
    {
        // Enable player
        if (_GamePhase == GamePhase.GAME || _GamePhase == GamePhase.CONTINUE_GAME)
        {
            m_IsPlaying = true;

            // Reset
            m_Transform.position = m_StartPos;
            // Buffer and target are reset as well; otherwise the next FixedUpdate would ease the
            // circle back toward its old position.
            m_PosBuffer = m_StartPos;
            m_TargetPos = m_StartPos;
            // Restores the size after an end shrink while keeping any growth.
            m_Renderer.size = m_BaseSize * m_GrowPercent;

            RefreshSpecials();

            m_Renderer.enabled = true;
            m_Collider.enabled = true;
        }
        else
        {
            m_IsPlaying = false;
        }

        if (_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
        {
            RefreshSpecials();

            SingletonMB<FlashView>.Instance.Flash();
            m_Time = Time.time;
            m_IsDying = true;
            // A finger still held at the end is let go, so the next round's touch grabs anew.
            m_IsDown = false;
        }
    }

    /// <summary>
    /// Applies the player material of the current special set, both when play starts and when a
    /// round ends.
    /// </summary>
    private void RefreshSpecials()
    {
        m_Renderer.material = m_GameManager.specialSet.m_PlayerMaterial;
    }

    private void Update()
    {
        if (m_IsDying)
        {
            // Example: 0.1 s after the flash, _Percent is 0.5 and the sprite is half its grown
            // size.
            float _Percent = (Time.time - m_Time) / 0.2f;

            if (_Percent >= 1)
            {
                // After 0.2 s the circle is hidden and its collider turned off, and this frame
                // skips input handling.
                m_IsDying = false;
                m_Renderer.enabled = false;
                m_Collider.enabled = false;
                return;
            }
            else
            {
                m_Renderer.size = Vector2.Lerp(m_BaseSize * m_GrowPercent, Vector2.zero, _Percent);
            }
        }

        // Leave Update if not playing
        if (!m_IsPlaying)
        {
            return;
        }

        // A press records the circle and pointer positions. Movement is then relative to them, so
        // touching anywhere does not jump the circle to the finger.
        if (!m_IsDown && Input.GetMouseButtonDown(0))
        {
            m_IsDown = true;

            m_BasePos = m_Transform.position;
            m_InputPos = m_Camera.ScreenToWorldPoint(Input.mousePosition);
        }
        else if (m_IsDown && Input.GetMouseButtonUp(0))
        {
            m_IsDown = false;
        }

        // The target updates only while held. After release it stays put, so FixedUpdate keeps
        // easing toward the last target.
        if (m_IsDown)
        {
            ComputeTargetPos();
        }
    }

    private void FixedUpdate()
    {
        if (!m_IsPlaying)
        {
            return;
        }

        // Lerp to target position
        Vector3 _LerpPosition = Vector3.Lerp(m_PosBuffer, m_TargetPos, m_Sensibility);

        // Assigning to Vector2 drops z. The length of this step is stored for CreateHitEffect.
        Vector2 _DeltaPos = _LerpPosition - m_PosBuffer;
        m_InputForce = _DeltaPos.magnitude;

        // Force from input
        bool _SyncPos = true;
        // Sweeps the circle from the buffered position along this step, for the length of the
        // step, ignoring the Player layer.
        RaycastHit2D[] _Results = Physics2D.CircleCastAll(m_PosBuffer, m_Radius, _DeltaPos, m_InputForce, m_Mask);
        for (int _Index = 0; _Index < _Results.Length; ++_Index)
        {
            // Hit objects are shoved only on steps longer than 0.5 units; slower steps move none
            // here.
            if (m_InputForce > 0.5f)
            {
                if (_Results[_Index].rigidbody != null)
                {
                    // The centroid is the cast circle's centre at contact. Projecting its gap to
                    // the step's end onto the reversed normal moves the object out by the depth
                    // the circle would pass into it.
                    Vector3 _CorrectDir = _LerpPosition - (Vector3)_Results[_Index].centroid;
                    Vector3 _ProjVec = -_Results[_Index].normal;

                    _Results[_Index].transform.position += Vector3.Project(_CorrectDir, _ProjVec);

                    PhysicActivator _Activator = _Results[_Index].transform.GetComponent<PhysicActivator>();

                    if (_Activator)
                    {
                        // Reports the hit at the contact point with the surface normal.
                        _Activator.Collision(true, _Results[_Index].point, _Results[_Index].normal, null);
                    }
                }
            }
        }

        if (_SyncPos)
        {
            m_PosBuffer = _LerpPosition;
        }

        // MovePosition moves the body within the physics step instead of setting the transform
        // directly.
        m_Rigidbody.MovePosition(m_PosBuffer);
    }

    /// <summary>
    /// Spawns a particle burst at the contact, aimed along the reversed normal. Sound, heavy-impact
    /// effect, haptic, particle force and start size all scale with the last step length.
    /// </summary>
    public void CreateHitEffect(Vector2 _Point, Vector2 _Normal)
    {
        GameObject _HitEffect = Instantiate(m_HitEffect, _Point, m_HitEffect.transform.rotation);

        ParticleSystem _System = _HitEffect.GetComponent<ParticleSystem>();
        ParticleSystem.MainModule _MainModule = _System.main;
        ParticleSystem.ShapeModule _ShapeModule = _System.shape;
        ParticleSystem.ForceOverLifetimeModule _ForceModule = _System.forceOverLifetime;


        Vector3 _SwapNormal = -_Normal;
        // Shape is turned about its y axis by minus the signed angle from up to the reversed
        // normal. CreateSideEffect uses the opposite sign.
        _ShapeModule.rotation = new Vector3(0f, -Vector3.SignedAngle(Vector3.up, _SwapNormal, Vector3.forward), 0f);

        // The sound is picked from the force before the clamp: under 0.2 weak, under 0.4 medium.
        float _Mult = Mathf.Clamp(m_InputForce, 0.2f, 1.2f);
        if (m_InputForce < 0.2f)
        {
            m_SoundManager.PlayOneShot("Weak_Hit", 0.5f);
        }
        else if (m_InputForce < 0.4f)
        {
            m_SoundManager.PlayOneShot("Medium_Hit", 0.6f);
        }
        else
        {
            m_SoundManager.PlayOneShot("Heavy_Hit", 0.7f);
        }

        // Heavy Impact Effect
        if (_Mult > 0.3f)
        {
            GameObject _HeavyEffect = Instantiate(m_HeavyHitEffect, _Point, m_HeavyHitEffect.transform.rotation);
            HeavyHitEffect _HeavyHit = _HeavyEffect.GetComponent<HeavyHitEffect>();

            // _Mult is between 0.3 and 1.2 here, so the argument spans 0..1. For example, a step
            // of 0.75 gives 0.5.
            _HeavyHit.Play((_Mult - 0.3f) / 0.9f);
        }

        m_HapticFeedback.DoHeavyImapactHaptic();

        // Example: a step of 0.1 clamps to 0.2, giving a force of 20 along the normal and 20 times
        // the start size multiplier.
        float _ForceMultiplicator = _Mult * 100;
        _ForceModule.x = _ForceMultiplicator * _Normal.x;
        _ForceModule.y = _ForceMultiplicator * _Normal.y;

        ParticleSystem.MinMaxCurve _Curve = _MainModule.startSize;
        // MinMaxCurve is a struct, so the edited copy must be assigned back to startSize.
        _Curve.curveMultiplier *= _ForceMultiplicator;
        _MainModule.startSize = _Curve;
    }

    /// <summary>
    /// Same placement as CreateHitEffect, but with no sound, scaling or haptic, and with the shape
    /// rotated by the opposite angle sign.
    /// </summary>
    public void CreateSideEffect(Vector2 _Point, Vector2 _Normal)
    {
        GameObject _HitEffect = Instantiate(m_SideHitEffect, _Point, m_SideHitEffect.transform.rotation);

        ParticleSystem _System = _HitEffect.GetComponent<ParticleSystem>();
        ParticleSystem.MainModule _MainModule = _System.main;
        ParticleSystem.ShapeModule _ShapeModule = _System.shape;
        ParticleSystem.ForceOverLifetimeModule _ForceModule = _System.forceOverLifetime;

        Vector3 _SwapNormal = -_Normal;
        _ShapeModule.rotation = new Vector3(0f, Vector3.SignedAngle(Vector3.up, _SwapNormal, Vector3.forward), 0f);
    }

    /// <summary>
    /// Plays a haptic, then places the triangle effect at the point using its prefab rotation; the
    /// normal does not affect the result.
    /// </summary>
    public void CreateTriangleEffect(Vector2 _Point, Vector2 _Normal)
    {
        m_HapticFeedback.DoHeavyImapactHaptic();

        GameObject _HitEffect = Instantiate(m_TriangleEffect, _Point, m_TriangleEffect.transform.rotation);
    }

    /// <summary>
    /// The target is the circle's press-time position plus the amplified pointer travel, then
    /// clamped. If any axis is clamped, base and input are rebased, so dragging back moves the
    /// circle at once instead of first undoing the overshoot.
    /// </summary>
    private void ComputeTargetPos()
    {
        Vector3 _ScreenPos = m_Camera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 _DeltaPos = (_ScreenPos - m_InputPos) * m_AmpFactor;
        m_TargetPos = m_BasePos + _DeltaPos;

        bool _UpdateInput = false;

        if (m_TargetPos.x < m_MainCamera.minX)
        {
            m_TargetPos.x = m_MainCamera.minX;
            _UpdateInput = true;
        }
        else if (m_TargetPos.x > m_MainCamera.maxX)
        {
            m_TargetPos.x = m_MainCamera.maxX;
            _UpdateInput = true;
        }

        if (m_FullControl)
        {
            // The lowest allowed y is 2 units above the die zone's current position.
            if (m_TargetPos.y < m_DieZoneTr.position.y + 2f)
            {
                m_TargetPos.y = m_DieZoneTr.position.y + 2f;
                _UpdateInput = true;
            }
            else if (m_TargetPos.y > m_MainCamera.maxY)
            {
                m_TargetPos.y = m_MainCamera.maxY;
                _UpdateInput = true;
            }

            m_Transform.rotation = Quaternion.identity;
        }
        else
        {
            // Example: x at half of maxX gives a ratio of 0.5. Then y is the curve at 0.5, lerped
            // between 0 and -0.5, and the tilt is -5 degrees.
            float _Ratio = m_TargetPos.x / m_MainCamera.maxX;

            float _EraseY = m_YCurve.Evaluate(Mathf.Abs(_Ratio));
            m_TargetPos.y = Mathf.Lerp(0f, -0.5f, _EraseY);

            m_Transform.rotation = Quaternion.AngleAxis(-_Ratio * 10, Vector3.forward);
        }

        if (_UpdateInput)
        {
            m_BasePos = m_TargetPos;
            m_InputPos = _ScreenPos;
        }

        // Keeps the circle on the 2D plane whatever z the camera conversion produced.
        m_TargetPos.z = 0f;
    }

    /// <summary>
    /// Stores the scale and resizes sprite and collider. The radius is 0.4 of the base width, so a
    /// width of 1 grown by 1.5 gives 0.6.
    /// </summary>
    public void Grow(float _Percent)
    {
        m_GrowPercent = _Percent;
        m_Renderer.size = m_BaseSize * m_GrowPercent;
        m_Collider.radius = m_BaseSize.x * 0.4f * m_GrowPercent;
    }

    public void ChangeSkin(Sprite _Sprite)
    {
        m_Renderer.sprite = _Sprite;
    }

    /// <summary>
    /// StackManager reads this and pauses stacking while it is true.
    /// </summary>
    public void SetPowered(bool _IsPowered)
    {
        m_IsPowered = _IsPowered;
    }
}
