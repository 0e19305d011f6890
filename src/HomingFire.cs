/*
 * Projectile that waits until it is within 8 units above the DieZone. It then steers its x toward
 * the DieZone's x in proportion to how far it has fallen, facing its direction of travel. Any
 * collision below the camera's top edge scores a point with effects and sound, then destroys it.
 */
using UnityEngine;

public class HomingFire : MonoBehaviour, IActivable
{
	public AnimationCurve m_Curve;

	public GameObject m_Trail;

	private bool m_IsActive;

	private Vector3 m_PosLast;

	private Vector3 m_PosStart;

	private Vector3 m_PosBuffer;

	private Color m_ColorBuffer;

	private Transform m_Transform;

	private SpriteRenderer m_Renderer;

	private Transform m_Target;

	void Awake()
	{
		m_IsActive = false;
		m_Transform = transform;
		m_Renderer = GetComponent<SpriteRenderer>();
		m_Target = SingletonMB<DieZone>.Instance.transform;
		m_ColorBuffer = Color.white;
	}
	
	void FixedUpdate () 
	{
		if(!m_IsActive)
		{
			// Desactivate only clears the flag, so if still in range the projectile reactivates on
			// the next step and restarts homing from its current position.
			if(m_Transform.position.y - m_Target.position.y < 8f)
			{
				Activate();
			}

			return;
		}

		// Time.time % 0.5 runs from 0 to 0.5, so the color flickers between white and halfway to
		// red every half second.
		m_Renderer.color = Color.Lerp(Color.white, Color.red, Time.time % 0.5f);

		// Homing
		m_PosBuffer = m_Transform.position;

		float delta = m_PosStart.y - m_PosBuffer.y;
		float hypo = m_PosStart.y - m_Target.position.y;

		// This is the share of the drop already covered: start y 10, target y 2 and current y 6
		// give 4 / 8 = 0.5, which is then passed through m_Curve.
		float ratio = delta / hypo;

		// Only x is set here; y keeps whatever value the object has already reached.
		m_PosBuffer.x = Mathf.Lerp(m_PosStart.x, m_Target.position.x, m_Curve.Evaluate(ratio));

		// The projectile faces along its motion since the last step. m_PosLast starts one unit
		// above the start, so the first heading points downward.
		m_Transform.rotation = Quaternion.AngleAxis(Vector3.SignedAngle(Vector3.up, m_PosBuffer - m_PosLast, Vector3.forward), Vector3.forward);

		m_Transform.position = m_PosBuffer;
		m_PosLast = m_PosBuffer;
	}

	void OnCollisionEnter2D(Collision2D _Collision)
	{
		if(_Collision.contacts.Length == 0)
		{
			return;
		}

		Vector3 contactPosition = _Collision.contacts[0].point;

		// Hits above the top of the camera view are ignored, and the projectile survives them.
		if(contactPosition.y > SingletonMB<MainCamera>.Instance.maxY)
		{
			return;
		}
		
		m_Renderer.color = Color.white;
		SingletonMB<Player>.Instance.CreateTriangleEffect(contactPosition, _Collision.contacts[0].normal);
		SingletonMB<ScoreView>.Instance.CreateScoreEffect(contactPosition);
		SingletonMB<GameManager>.Instance.AddScore(1);
		SingletonMB<SoundManager>.Instance.PlayOneShot("Missile");
		Destroy(gameObject);
	}

	public void Activate()
	{
		m_PosLast = m_Transform.position;
		m_PosLast.y += 1f;
		m_PosBuffer = m_Transform.position;
		m_PosStart = m_PosBuffer;
		m_IsActive = true;
	}

	public void Desactivate()
	{
		m_IsActive = false;
	}
}
