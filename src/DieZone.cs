/*
 * Drives the monster-in-a-bubble that the player protects, reacting to each game phase the
 * GameManager broadcasts. Menu phases reset the monster and ground and turn the collider off. Game
 * phases re-arm the collider, slide the ground away while the trail offset ramps up, and blink a
 * one-time tutorial bubble. End phases either vibrate on a win or drop the bubble and hand the
 * monster to physics with a random spin. A collision while the player is not powered reports a
 * single death to the GameManager, guarded by m_IsDead until a menu or continue phase clears it.
 */
using UnityEngine;
using System.Collections;

public class DieZone : SingletonMB<DieZone>
{
	/// <summary>
	/// Its offset is zeroed at game start and ramped back by Update to the value it had in Awake.
	/// </summary>
	public ManualTrail	m_TrailEffect;
	public ParticleSystem m_DieEffect;

	public Transform	m_Ground;
	public Transform	m_DestGround;
	
	public float		m_GroundDuration;

	public AnimationCurve m_GroundCurve;

	public SpriteRenderer		m_Bubble;
	public SpriteRenderer		m_Monster;

	[Header("Tutorial")]
	public GameObject			m_TutoBubble;
	public TextMesh				m_TutoText;

	private Coroutine			m_TutoCoroutine;

	// Internals
	private bool				m_IsDead;
	/// <summary>
	/// Inspector value of the trail offset captured in Awake; Update lerps toward it.
	/// </summary>
	private float				m_TargetTrailOffset;
	/// <summary>
	/// Ground start position, restored by Menu after Update has moved and hidden the ground.
	/// </summary>
	private Vector3				m_BaseGroundPos;
	/// <summary>
	/// While true, Update animates the ground from m_Time onward; it clears itself once the
	/// duration has elapsed.
	/// </summary>
	private bool				m_IsMovingGround;
	private float				m_Time;

	private CircleCollider2D	m_Collider;
	
	private GameManager			m_GameManager;
	private SaveManager			m_SaveManager;
	private SoundManager		m_SoundManager;

	private Transform			m_MonsterTr;
	private Rigidbody2D			m_MonsterRgdbdy;
	private CircularMovement	m_MonsterMovement;
	
	private LineRenderer		m_TrailRenderer;
	private Earth				m_Earth;
	private Player m_Player;

	private void Awake()
	{
		m_TargetTrailOffset = m_TrailEffect.offset;

		m_Collider = GetComponent<CircleCollider2D>();
		m_BaseGroundPos = m_Ground.position;

		m_MonsterTr = m_Monster.transform;
		m_MonsterRgdbdy = m_Monster.GetComponent<Rigidbody2D>();
		m_MonsterMovement = m_Monster.GetComponent<CircularMovement>();

		m_TrailRenderer = m_TrailEffect.GetComponent<LineRenderer>();

		m_DieEffect.Stop();

		m_GameManager = GameManager.Instance;
		m_SaveManager = SaveManager.Instance;
		m_SoundManager = SoundManager.Instance;
		m_Earth = Earth.Instance;
		m_Player = Player.Instance;

		m_TutoText.text = LocalizationManager.Instance.GetText("ProtectMe");
		m_TutoBubble.SetActive(false);

		m_GameManager.onPhaseChanged += OnPhaseChanged;
	}

	void Update()
	{
		if(m_IsMovingGround)
		{
			// With a 2 s duration and 1 s elapsed, the ratio is 0.5: the ground sits at the
			// curve's value at 0.5 and the trail offset at half its target. m_GroundDuration must
			// be positive for this ratio to make sense.
			float tRatio = (Time.time - m_Time) / m_GroundDuration;
			if(tRatio > 1f)
			{
				m_IsMovingGround = false;
				// Once past the end the ground stays hidden until Menu reactivates it.
				m_Ground.gameObject.SetActive(false);
				return;
			}

			m_Ground.position = Vector3.Lerp(m_BaseGroundPos, m_DestGround.position, m_GroundCurve.Evaluate(tRatio));
			m_TrailEffect.offset = Mathf.Lerp(0f, m_TargetTrailOffset, tRatio);
		}
	}

	private void OnPhaseChanged(GamePhase _GamePhase)
	{
		// Any phase change cancels a running tutorial blink and hides the bubble, which could
		// otherwise be left visible mid-blink.
		if(m_TutoCoroutine != null)
		{
			StopCoroutine(m_TutoCoroutine);
			m_TutoBubble.SetActive(false);
		}

		switch(_GamePhase)
		{
			case GamePhase.MAIN_MENU:
				Menu();
				break;
			case GamePhase.CHALLENGE_MENU:
				Menu();
				break;
			case GamePhase.GAME:
				// A fresh game re-applies the special set's materials, while a continue keeps them
				// and only clears m_IsDead so the next hit counts again.
				RefreshSpecials();
				Game();
				break;
			case GamePhase.CONTINUE_GAME:
				m_IsDead = false;
				Game();
				break;
			case GamePhase.NORMAL_END:
				RefreshSpecials();
				Die();
				break;
			case GamePhase.CHALLENGE_END:
				RefreshSpecials();
				// A challenge end is a win or a death depending on the GameManager's result.
				if(m_GameManager.isChallengeSuccess)
				{
					Win();
				}
				else
				{
					Die();
				}
				break;
		}
	}

	private void RefreshSpecials()
	{
		m_Bubble.material = m_GameManager.specialSet.m_BubbleMaterial;
		m_Monster.material = m_GameManager.specialSet.m_MonsterMaterial;
		m_TrailRenderer.startColor = m_GameManager.specialSet.m_MonsterTrailStartColor;
		m_TrailRenderer.endColor = m_GameManager.specialSet.m_MonsterTrailEndColor;
	}

	private void Menu()
	{
		// Back to a kinematic, upright, unspun monster with the collider off, so nothing can kill
		// it in the menus.
		m_IsDead = false;
		m_Bubble.enabled = true;
		m_Monster.enabled = true;
		m_TrailEffect.gameObject.SetActive(false);
		m_Monster.transform.rotation = Quaternion.identity;
		m_MonsterRgdbdy.isKinematic = true;
		m_MonsterRgdbdy.angularVelocity = 0f;
		m_MonsterMovement.enabled = true;

		m_Collider.enabled = false;

		m_DieEffect.Stop();

		m_Ground.position = m_BaseGroundPos;
		m_Ground.gameObject.SetActive(true);

		// Skins
		m_Earth.RefreshSkins();
	}

	private void Game()
	{
		m_Bubble.enabled = true;
		m_Monster.enabled = true;
		m_MonsterRgdbdy.isKinematic = true;
		// Recentres the monster, which Die let physics move freely.
		m_MonsterTr.localPosition = Vector3.zero;
		m_MonsterMovement.enabled = true;

		// The trail starts from zero offset, and Update ramps it up alongside the ground movement.
		m_TrailEffect.offset = 0f;
		m_TrailEffect.Reset();
		m_TrailEffect.gameObject.SetActive(true);

		m_Collider.enabled = true;

		m_IsMovingGround = true;
		// The tutorial shows only once, because the save flag is set before the blink starts.
		if(!m_SaveManager.HasTriggerTuto())
		{
			m_SaveManager.TriggerTuto();
			m_TutoCoroutine = StartCoroutine(TutoBubbleCoroutine());
		}
		// Start time for Update's ground and trail interpolation.
		m_Time = Time.time;
	}

	private IEnumerator TutoBubbleCoroutine()
	{
		// Three blinks of 0.5 s shown and 0.2 s hidden, about 2.1 s in total.
		for(int tI = 0; tI < 3; tI++)
		{
			m_TutoBubble.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			m_TutoBubble.SetActive(false);
			yield return new WaitForSeconds(0.2f);
		}
	}

	private void Win()
	{
		if(m_SaveManager.AreVibrationsEnabled())
		{
			Handheld.Vibrate();
		}
		// A win only disarms the collider; the monster and bubble stay as they are.
		m_Collider.enabled = false;
	}

	private void Die()
	{
		if(m_SaveManager.AreVibrationsEnabled())
		{
			Handheld.Vibrate();
		}
		m_Bubble.enabled = false;
		m_Monster.enabled = true;
		// Made non-kinematic so physics takes over, with zero velocity and a random spin between
		// -1000 and 1000.
		m_MonsterRgdbdy.isKinematic = false;
		m_TrailEffect.offset = 0f;
		m_TrailEffect.Reset();
		m_TrailEffect.gameObject.SetActive(false);
		m_MonsterRgdbdy.velocity = Vector3.zero;
		m_MonsterRgdbdy.angularVelocity = Random.Range(-1f, 1f) * 1000f;
		m_Monster.GetComponent<CircularMovement>().enabled = false;

		m_Collider.enabled = false;

		m_DieEffect.Play();
	}

	private void OnCollisionEnter2D()
	{
		// Hits are ignored while the player is powered, and m_IsDead keeps repeated contacts from
		// reporting more than one death.
		if(m_Player.isPowered) return;

		if(!m_IsDead)
		{
			m_IsDead = true;
			m_SoundManager.PlayOneShot("Die", 1f);
			GameManager.Instance.Die();
		}
	}

	/// <summary>
	/// Shows the monster with the given sprite, together with its trail and bubble.
	/// </summary>
	public void ChangeSkin(Sprite _Sprite)
	{
		m_TrailEffect.gameObject.SetActive(true);
		m_Monster.sprite = _Sprite;
		m_Monster.enabled = true;
		m_Bubble.enabled = true;
	}
}
