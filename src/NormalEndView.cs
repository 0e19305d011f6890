/*
 * Shows the continue and restart controls one second after a normal run ends and hides them on any
 * other phase; continue returns to the main menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NormalEndView : SingletonMB<NormalEndView>
{
    public Image m_RestartButton;
    public GameObject m_Continue;

    private SaveManager m_SaveManager;
    private SkinManager m_SkinManager;
    private SkinRewardView m_SkinRewardView;

    private new void Awake()
    {
        m_SkinManager = SingletonMB<SkinManager>.Instance;
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_SkinRewardView = SingletonMB<SkinRewardView>.Instance;
        SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
    }

    private void OnPhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.NORMAL_END)
        {
            StartCoroutine(WaitAndShowReturnButton());
        }
        else
        {
            // Hiding on every other phase resets the screen for the next run.
            m_Continue.SetActive(false);
            m_RestartButton.enabled = false;
        }
    }

    private IEnumerator WaitAndShowReturnButton()
    {
        // WaitForSeconds uses scaled time, so a slowed time scale lengthens this delay and a time
        // scale of 0 holds it.
        yield return new WaitForSeconds(1.0f);

        m_Continue.SetActive(true);
        m_RestartButton.enabled = true;
    }

    public void OnContinueButton()
    {
        SingletonMB<GameManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
    }
}
