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
		this.m_IsActive = false;
		this.m_Transform = this.transform;
		this.m_Renderer = this.GetComponent<SpriteRenderer>();
		this.m_Target = SingletonMB<DieZone>.Instance.transform;
		this.m_ColorBuffer = Color.white;
	}
	
	void FixedUpdate () 
	{
		if(!this.m_IsActive)
		{
			// Homing starts once the object is less than 8 units above the target.
			if(this.m_Transform.position.y - this.m_Target.position.y < 8f)
			{
				this.Activate();
			}

			return;
		}

		// Time.time % 0.5 only runs 0 to 0.5, so the color flashes from white to halfway to red
		// twice a second.
		this.m_Renderer.color = Color.Lerp(Color.white, Color.red, Time.time % 0.5f);

		// Homing
		this.m_PosBuffer = this.m_Transform.position;

		float delta = this.m_PosStart.y - this.m_PosBuffer.y;
		float hypo = this.m_PosStart.y - this.m_Target.position.y;

		// Fraction of the vertical drop covered so far: 0 at activation, 1 at the target's height.
		float ratio = delta / hypo;

		// Only x is steered; y is left to physics.
		this.m_PosBuffer.x = Mathf.Lerp(this.m_PosStart.x, this.m_Target.position.x, this.m_Curve.Evaluate(ratio));

		// Rotation follows the movement since the last step, measured from straight up.
		this.m_Transform.rotation = Quaternion.AngleAxis(Vector3.SignedAngle(Vector3.up, this.m_PosBuffer - this.m_PosLast, Vector3.forward), Vector3.forward);

		this.m_Transform.position = this.m_PosBuffer;
		this.m_PosLast = this.m_PosBuffer;
	}

	void OnCollisionEnter2D(Collision2D _Collision)
	{
		if(_Collision.contacts.Length == 0)
		{
			return;
		}

		Vector3 contactPosition = _Collision.contacts[0].point;

		// Hits above the camera's top edge are ignored.
		if(contactPosition.y > SingletonMB<MainCamera>.Instance.maxY)
		{
			return;
		}
		
		this.m_Renderer.color = Color.white;
		SingletonMB<Player>.Instance.CreateTriangleEffect(contactPosition, _Collision.contacts[0].normal);
		SingletonMB<ScoreView>.Instance.CreateScoreEffect(contactPosition);
		SingletonMB<GameManager>.Instance.AddScore(1);
		SingletonMB<SoundManager>.Instance.PlayOneShot("Missile");
		Destroy(this.gameObject);
	}

	public void Activate()
	{
		this.m_PosLast = this.m_Transform.position;
		// Setting the last position 1 unit higher makes the first heading point straight down.
		this.m_PosLast.y += 1f;
		this.m_PosBuffer = this.m_Transform.position;
		this.m_PosStart = this.m_PosBuffer;
		this.m_IsActive = true;
	}

	public void Desactivate()
	{
		this.m_IsActive = false;
	}
}
