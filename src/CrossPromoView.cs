/*
 * Animates this RectTransform according to the cohort string from VoodooSauce.GetPlayerCohort.
 * Start may reset or invert the starting rotation and stores it as the base. While the object is
 * enabled it either pulses its scale or periodically wiggles it. OnEnable starts the coroutine the
 * cohort names and OnDisable stops it. With a null or empty cohort nothing happens.
 */
using System.Collections;
using UnityEngine;

public class CrossPromoView : MonoBehaviour
{
    private RectTransform m_RectTransform;
    private Coroutine m_ScaleCoroutine;
    private Coroutine m_RotationCoroutine;
    private Quaternion m_BaseRotation;

    private void Awake()
    {
        m_RectTransform = GetComponent<RectTransform>();
    }

    private void Start()
    {
        string cohort = VoodooSauce.GetPlayerCohort();
        if (string.IsNullOrEmpty(cohort))
        {
            return;
        }

        // "FromZero" clears the rotation, and "FromRight" replaces it with its inverse, which
        // flips the sign of a rotation about z. Either way the result becomes the base the wiggle
        // returns to.
        if (cohort.Contains("FromZero"))
        {
            m_RectTransform.rotation = Quaternion.identity;
        }
        else if (cohort.Contains("FromRight"))
        {
            m_RectTransform.rotation = Quaternion.Inverse(m_RectTransform.rotation);
        }
        m_BaseRotation = m_RectTransform.rotation;
    }

    private void OnEnable()
    {
        string cohort = VoodooSauce.GetPlayerCohort();
        if (string.IsNullOrEmpty(cohort))
        {
            return;
        }

        if (cohort.Contains("CrossPromo_Bounce"))
        {
            m_ScaleCoroutine = StartCoroutine(Scale());
        }
        else if (cohort.Contains("CrossPromo_Rotate"))
        {
            m_RotationCoroutine = StartCoroutine(Rotate());
        }
    }

    private void OnDisable()
    {
        string cohort = VoodooSauce.GetPlayerCohort();
        if (string.IsNullOrEmpty(cohort))
        {
            return;
        }

        if (cohort.Contains("CrossPromo_Bounce"))
        {
            StopCoroutine(m_ScaleCoroutine);
        }
        else if (cohort.Contains("CrossPromo_Rotate"))
        {
            StopCoroutine(m_RotationCoroutine);
        }
    }

    private IEnumerator Scale()
    {
        float scale = 1.0f;
        float time = 0.0f;
        while (true)
        {
            // Each pulse grows the scale from 1.0 to 1.1 over 0.5 s and shrinks it back over 0.5
            // s. One pulse therefore takes about a second, and pulses repeat until the coroutine
            // is stopped.
            for (int i = 0; i < 5; i++)
            {
                time = 0.0f;
                while (time < 1.0f)
                {
                    scale = Mathf.Lerp(1.0f, 1.1f, time);
                    m_RectTransform.localScale = Vector3.one * scale;
                    time += Time.deltaTime / 0.5f;
                    yield return null;
                }

                time = 0.0f;
                while (time < 1.0f)
                {
                    scale = Mathf.Lerp(1.1f, 1.0f, time);
                    m_RectTransform.localScale = Vector3.one * scale;
                    time += Time.deltaTime / 0.5f;
                    yield return null;
                }
            }
        }
    }

    private IEnumerator Rotate()
    {
        float time = 0.0f;
        while (true)
        {
            // Yielding first matters on the first enable: OnEnable runs before Start, so this wait
            // lets Start set m_BaseRotation before it is used.
            yield return null;
            m_RectTransform.rotation = m_BaseRotation;
            // The swing limits are plus and minus 2.5 degrees about the z axis, relative to the
            // base rotation.
            Quaternion rightRotation = m_BaseRotation * Quaternion.AngleAxis(2.5f, Vector3.forward);
            Quaternion leftRotation = m_BaseRotation * Quaternion.AngleAxis(-2.5f, Vector3.forward);

            time = 0.0f;
            while (time < 1.0f)
            {
                m_RectTransform.rotation = Quaternion.Lerp(m_BaseRotation, rightRotation, time);
                time += Time.deltaTime / 0.05f;
                yield return null;
            }

            // One cycle is 0.05 s to the right limit, then three right-left-right swings of 0.1 s
            // per leg, then 0.05 s back to base, then a 2 s pause, about 2.7 s in all.
            for (int i = 0; i < 3; i++)
            {
                time = 0.0f;
                while (time < 1.0f)
                {
                    m_RectTransform.rotation = Quaternion.Lerp(rightRotation, leftRotation, time);
                    time += Time.deltaTime / 0.1f;
                    yield return null;
                }

                time = 0.0f;
                while (time < 1.0f)
                {
                    m_RectTransform.rotation = Quaternion.Lerp(leftRotation, rightRotation, time);
                    time += Time.deltaTime / 0.1f;
                    yield return null;
                }
            }

            time = 0.0f;
            while (time < 1.0f)
            {
                m_RectTransform.rotation = Quaternion.Lerp(rightRotation, m_BaseRotation, time);
                time += Time.deltaTime / 0.05f;
                yield return null;
            }

            yield return new WaitForSeconds(2.0f);
        }
    }
}
