/*
 * Each time it is enabled, runs an unscaled countdown of m_SaveMeDuration seconds. A click asks
 * SaveMeView to continue the run, and reaching the end triggers game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveMeButton : MonoBehaviour
{
    public SaveMeView m_SaveMeView;
    public Image m_SaveMeLevel;
    public float m_SaveMeDuration;

    private bool m_HasBeenClicked;
    private RectTransform m_Transform;
    private float m_Time;

    private void OnEnable()
    {
        m_Time = Time.unscaledTime;
        m_Transform = GetComponent<RectTransform>();
        m_HasBeenClicked = false;
    }

    private void Update()
    {
        if (m_HasBeenClicked)
        {
            return;
        }

        float delta = Time.unscaledTime - m_Time;

        if (delta < m_SaveMeDuration)
        {
            // unscaledTime % 1 is a sawtooth, so the scale grows from 1.0 to 1.1 each second and
            // snaps back. With a 5 s duration and 2 s elapsed, the fill is 0.4.
            m_Transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 1.1f, Time.unscaledTime % 1.0f);
            m_SaveMeLevel.fillAmount = delta / m_SaveMeDuration;
        }
        else
        {
            m_SaveMeView.OnGameOverButton();
        }
    }

    public void OnButtonClicked()
    {
        m_HasBeenClicked = true;
        m_SaveMeView.OnSaveMeButton();
    }
}
