/*
 * Shows the saved currency amount, optionally with a short grow-and-shrink pulse, and hides the
 * counter while GameManager reports a challenge. Start reads the initial value from SaveManager,
 * and later updates come through SetCurrency.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyView : SingletonMB<CurrencyView>
{
    public RectTransform m_Container;
    public Text m_Text;

    private Vector3 m_ScaleBuffer;
    private GameManager m_GameManager;

    private new void Start()
    {
        m_ScaleBuffer = m_Container.localScale;
        m_GameManager = SingletonMB<GameManager>.Instance;
        SetCurrency(SingletonMB<SaveManager>.Instance.GetCurrency(), false);
        m_GameManager.onPhaseChanged += OnGamePhaseChanged;
    }

    private void OnDestroy()
    {
        if (m_GameManager != null)
        {
            m_GameManager.onPhaseChanged -= OnGamePhaseChanged;
        }
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        // This is checked again on every phase change, so the counter reappears once isChallenge
        // is false.
        m_Container.gameObject.SetActive(!m_GameManager.isChallenge);
    }
    
    public void SetCurrency(int _Currency, bool _Animation)
    {
        m_Text.text = _Currency.ToString();

        if (_Animation)
        {
            StartCoroutine(Glow());
        }
    }

    private IEnumerator Glow()
    {
        float time = 0.0f;

        // The scale goes from 1.0 to 1.4 in 0.2 s and back in 0.2 s. Mathf.Lerp clamps t, so an
        // overshooting last step still lands exactly on 1.4 and then on 1.0.
        while (time < 1.0f)
        {
            time += Time.deltaTime / 0.2f;
            m_ScaleBuffer = Vector3.one * Mathf.Lerp(1.0f, 1.4f, time);
            m_Container.localScale = m_ScaleBuffer;
            
            yield return null;
        }

        time = 0.0f;

        while (time < 1.0f)
        {
            time += Time.deltaTime / 0.2f;
            m_ScaleBuffer = Vector3.one * Mathf.Lerp(1.4f, 1.0f, time);
            m_Container.localScale = m_ScaleBuffer;

            yield return null;
        }
    }

}
