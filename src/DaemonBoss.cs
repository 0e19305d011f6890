/*
 * A boss that fires bullets from m_BulletSpot at random intervals, firing more bullets per volley
 * as its life drops. On every hit it runs the base damage logic and then blinks its sprite alpha
 * three times. Only one blink coroutine runs at a time, because a new hit restarts it.
 */
#region Using Directives
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion

public class DaemonBoss : Boss
{
    #region VARIABLES DECLARATION

    public GameObject m_Bullet;
    public Transform m_BulletSpot;
    public float m_MinBulletRate;
    public float m_MaxBulletRate;
    
    private SpriteRenderer m_Renderer;
    private Color m_ColorBuffer;
    private Coroutine m_TakeDamageCoroutine;

    #endregion
    #region PATTERN METHODS

    protected override void AwakeSpecific()
    {
        m_Renderer = GetComponent<SpriteRenderer>();
        m_ColorBuffer = Color.white;

        StartCoroutine(FireCoroutine());
    }

    IEnumerator FireCoroutine()
    {
        while(true)
        {
            // The wait is drawn anew for each volley, so shots come at uneven intervals between
            // the min and max rates.
            yield return new WaitForSeconds(Random.Range(m_MinBulletRate, m_MaxBulletRate));

            // Thresholds come from starting life. With m_Life 100, life 19 fires three bullets,
            // life 40 fires two, and life 60 fires one.
            if(life < m_Life * 0.2)
            {
                for (int i = 0; i < 3; ++i)
                    Instantiate(m_Bullet, m_BulletSpot.position + new Vector3((i - 1) * 0.3f, 0), Quaternion.identity);
            }
            else if(life < m_Life * 0.5)
            {
                Instantiate(m_Bullet, m_BulletSpot.position + new Vector3(-0.3f, 0), Quaternion.identity);
                Instantiate(m_Bullet, m_BulletSpot.position + new Vector3( 0.3f, 0), Quaternion.identity);
            }
            else
            {
                Instantiate(m_Bullet, m_BulletSpot.position, Quaternion.identity);
            }
        }
    }

    public override void TakeDamage(int _Damage)
    {
        base.TakeDamage(_Damage);

        // Stopping the running blink keeps two coroutines from writing alpha in the same frames.
        if(m_TakeDamageCoroutine != null)
            StopCoroutine(m_TakeDamageCoroutine);

        m_TakeDamageCoroutine = StartCoroutine(TakeDamageCoroutine());
    }

    IEnumerator TakeDamageCoroutine()
    {
        for(int n = 0; n < 3; ++n)
        {
            float time = 0;
            while(time < 1)
            {
                // Each fade half takes about 0.05 seconds, so three down-and-up fades last about
                // 0.3 seconds in total.
                time += Time.deltaTime / 0.05f;
                m_ColorBuffer.a = Mathf.Lerp(1, 0.2f, time);
                m_Renderer.color = m_ColorBuffer;
                yield return null;
            }
            time = 0;
            while(time < 1)
            {
                time += Time.deltaTime / 0.05f;
                m_ColorBuffer.a = Mathf.Lerp(0.2f, 1, time);
                m_Renderer.color = m_ColorBuffer;
                yield return null;
            }
        }
    }

    #endregion
}
