/*
 * Shows bonus icons spawned from m_BonusPrefab, each addressed by the slot index RegisterBonus
 * returns. Callers pass that index to SetBonusDuration and UnregisterBonus. Ending a normal or
 * challenge run destroys every live icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusContainerView : SingletonMB<BonusContainerView>
{
    public GameObject m_BonusPrefab;

    /// <summary>
    /// A null entry is a free slot. Removal nulls the entry instead of shrinking the list, so
    /// indexes held by callers stay valid.
    /// </summary>
    private List<BonusView> m_Bonuses;

    private void Awake()
    {
        SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
    }

    private void OnDestroy()
    {
        if (SingletonMB<GameManager>.Instance != null)
        {
            SingletonMB<GameManager>.Instance.onPhaseChanged -= OnPhaseChanged;
        }
    }

    private void OnPhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
        {
            if (m_Bonuses != null)
            {
                for (int i = 0; i < m_Bonuses.Count; i++)
                {
                    if (m_Bonuses[i] != null)
                    {
                        Destroy(m_Bonuses[i].gameObject);
                    }
                }
            }
        }
    }

    public int RegisterBonus(Sprite _Sprite, float _Duration)
    {
        if (m_Bonuses == null)
        {
            m_Bonuses = new List<BonusView>();
        }

        GameObject instance = Instantiate(m_BonusPrefab, transform);
        BonusView view = instance.GetComponent<BonusView>();
        view.m_Sprite.sprite = _Sprite;
        view.m_Text.text = _Duration.ToString();

        // The first free slot wins: with [A, null, B] the new view goes to index 1, and with no
        // gap it is appended. Icons destroyed at run end count as null here once Unity has
        // destroyed them.
        for (int i = 0; i < m_Bonuses.Count; i++)
        {
            if (m_Bonuses[i] == null)
            {
                m_Bonuses[i] = view;
                return i;
            }
        }

        m_Bonuses.Add(view);
        return m_Bonuses.Count - 1;
    }

    public void UnregisterBonus(int _Index)
    {
        Destroy(m_Bonuses[_Index].gameObject);
        m_Bonuses[_Index] = null;
    }

    public void SetBonusDuration(int _Index, float _Duration)
    {
        if (m_Bonuses[_Index] != null)
        {
            // The "#" format rounds to a whole number, so 3.6 shows as 4 and 0 shows as empty
            // text.
            m_Bonuses[_Index].m_Text.text = _Duration.ToString("#");
        }
    }
}
