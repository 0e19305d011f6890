/*
 * Fades this object's image from opaque white to transparent when Flash is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FlashView : SingletonMB<FlashView>
{
    private Image m_Image;

    private Color m_ColorBuffer;

    private new void Awake()
    {
        m_Image = GetComponent<Image>();
        // Only alpha changes later, so the flash is always white.
        m_ColorBuffer = Color.white;
    }

    public void Flash()
    {
        StartCoroutine(FlashCoroutine());
    }

    private IEnumerator FlashCoroutine()
    {
        float time = 0.0f;

        while (time < 1.0f)
        {
            // Unscaled time keeps the 0.2 s fade running even when Time.timeScale is 0 or slowed.
            time += Time.unscaledDeltaTime / 0.2f;
            m_ColorBuffer.a = Mathf.Lerp(1.0f, 0.0f, time);
            m_Image.color = m_ColorBuffer;
            yield return null;
        }

        m_ColorBuffer.a = 0.0f;
        m_Image.color = m_ColorBuffer;
    }
}
