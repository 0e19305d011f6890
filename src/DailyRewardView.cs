/*
 * Each time the panel is enabled, the day index from SaveManager.GetDailyReward picks an amount in
 * Constants.c_RewardDays, which is shown and later granted on claim.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardView : SingletonMB<DailyRewardView>
{
    public Text m_DayText;
    public Text m_RewardText;

    private SaveManager m_SaveManager;
    private CurrencyView m_CurrencyView;

    private new void Awake()
    {
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_CurrencyView = SingletonMB<CurrencyView>.Instance;
    }

    private void OnEnable()
    {
        int day = m_SaveManager.GetDailyReward();
        // The index is zero-based, so index 0 displays as Day 1.
        m_DayText.text = "Day " + (day + 1).ToString();
        m_RewardText.text = "+" + Constants.c_RewardDays[day];
    }

    public void OnClaim()
    {
        int day = m_SaveManager.GetDailyReward();
        int reward = Constants.c_RewardDays[day];

        // Claiming adds the amount, refreshes the counter without the pulse, and closes the panel.
        m_SaveManager.AddCurrency(reward);
        m_CurrencyView.SetCurrency(m_SaveManager.GetCurrency(), false);
        gameObject.SetActive(false);
    }
}
