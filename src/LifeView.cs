/*
 * Shows a fill bar and toggles its visibility through CanvasGroup alpha. It starts hidden and
 * non-interactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeView : SingletonMB<LifeView>
{
    public Image m_Bar;

    private CanvasGroup m_Group;

    private new void Awake()
    {
        m_Group = GetComponent<CanvasGroup>();
        m_Group.interactable = false;
        m_Group.alpha = 0.0f;
    }

    public void SetVisible(bool _Visible)
    {
        // Only alpha changes, so the object stays active and still takes SetFillValue calls while
        // hidden.
        m_Group.alpha = _Visible ? 1.0f : 0.0f;
    }

    public void SetFillValue(float _Value)
    {
        m_Bar.fillAmount = _Value;
    }
}
