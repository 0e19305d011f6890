/*
 * A boss projectile that falls at a random vertical speed. If m_FollowDieZone is set, it steers
 * sideways toward the DieZone. When a returnable bullet touches the player, it flips to returning
 * mode and flies straight away from the player at its falling speed. A returning bullet that hits
 * the Boss deals m_Damage, spawns a hit effect and destroys itself. m_IsReturning is the only
 * switch between the two behaviours, and it never goes back to false.
 */
#region Using Directives
using UnityEngine;
#endregion

public class BossBullet : MonoBehaviour
{
    #region VARIABLES DECLARATION

    public bool m_CanBeReturned;
    public bool m_FollowDieZone;
    public int m_Damage;
    public AnimationCurve m_XCurve;
    public float m_XTimeToReach;
    public float m_MinXSpeed;
    public float m_MaxXSpeed;
    public float m_MinYSpeed;
    public float m_MaxYSpeed;

    public GameObject m_HitEffect;
    public GameObject m_Trail;

    private float m_YSpeed;
    private bool m_IsReturning;

    private float   m_Time;
    
    private Vector3 m_MovementBuffer;

    private Transform m_Transform;
    private Transform m_DieZoneTr;
    private SpriteRenderer m_Renderer;

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_Transform = transform;
        m_Renderer  = GetComponent<SpriteRenderer>();

        if(m_FollowDieZone)
            m_DieZoneTr = SingletonMB<DieZone>.Instance.transform;

        m_Time      = Time.time;
        // The speed is drawn once, so each bullet keeps its own pace for both falling and
        // returning.
        m_YSpeed    = Random.Range(m_MinYSpeed, m_MaxYSpeed);

        m_MovementBuffer = new Vector3(0, -m_YSpeed, 0);
    }

    void Update()
    {
        // Steering stops once the bullet is returning, so the away-from-player velocity set on the
        // bounce is kept.
        if(!m_IsReturning && m_FollowDieZone)
        {
            // t rises from 0 to 1 over m_XTimeToReach seconds. With 2 seconds, after 1 second each
            // frame moves the x speed halfway toward ±1, so steering tightens over time.
            float t = Mathf.Clamp01((Time.time - m_Time) / m_XTimeToReach);
            m_MovementBuffer.x = Mathf.Lerp(m_MovementBuffer.x, Mathf.Sign(m_DieZoneTr.position.x - m_Transform.position.x), t);
        }
        m_Transform.position += m_MovementBuffer * Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D _Collision)
    {
        GameObject other = _Collision.gameObject;
        if(m_IsReturning && other.tag.Equals("Boss"))
        {
            other.GetComponent<Boss>().TakeDamage(m_Damage);
            Instantiate(m_HitEffect, m_Transform.position, m_HitEffect.transform.rotation);
            Destroy(this.gameObject);
        }
        else if(m_CanBeReturned && !m_IsReturning && other.tag.Equals("Player"))
        {
            m_IsReturning = true;
            // Direction runs from the player's centre to the bullet, scaled by m_YSpeed, so the
            // returning speed equals the falling speed.
            m_MovementBuffer = m_YSpeed * (m_Transform.position - _Collision.transform.position).normalized;
            m_Renderer.color = Color.white;
            
            Destroy(m_Trail);

            m_Time = Time.time;
        }
    }

    #endregion
}
