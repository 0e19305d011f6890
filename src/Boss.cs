/*
 * Base class for bosses. It keeps a starting life and a remaining life and drives the shared
 * LifeView bar: the bar is filled and shown on Awake, updated on each hit and hidden on OnDestroy.
 * Subclasses add their own setup and teardown through AwakeSpecific and OnDestroySpecific.
 */
#region Using Directives
using UnityEngine;
#endregion

public class Boss : MonoBehaviour
{
    #region VARIABLES DECLARATION

    public int m_Life;

    private int m_RLife;

    private LifeView m_LifeView;

    #endregion
    #region PROPERTIES

    public int life
    {
        get { return m_RLife; }
    }

    #endregion
    #region MONOBEHaVIOUR METHODS

    void Awake()
    {
        m_RLife = m_Life;

        m_LifeView = SingletonMB<LifeView>.Instance;
        m_LifeView.SetFillValue(1);
        m_LifeView.SetVisible(true);

        AwakeSpecific();
    }

    void OnDestroy()
    {
        m_LifeView.SetVisible(false);

        OnDestroySpecific();
    }

    #endregion
    #region PUBLIC METHODS

    virtual protected void AwakeSpecific() {}

    virtual protected void OnDestroySpecific() {}

    virtual public void TakeDamage(int _Damage)
    {
        m_RLife -= _Damage;
        // The cast avoids integer division. For example, 30 left of 50 gives a fill of 0.6.
        float fillValue = (float)m_RLife / m_Life;
        m_LifeView.SetFillValue(fillValue);
    }

    #endregion
}
