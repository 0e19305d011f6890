/*
 * Drives the main menu. On each phase change it closes the settings panel. When leaving for a game
 * or a sub-menu it fades the title, slider and hand out, and on returning to MAIN_MENU it fades
 * them back in with the buttons. It also runs the background upgrade button, whose cost grows with
 * the number of owned background skins. It handles the settings toggles, no-ads purchase and
 * restore, while play and navigation buttons forward to GameManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : SingletonMB<MenuView>
{
	public Text m_Title;
    public GameObject m_Tuto;
    public Image m_Slider;
    public Image m_Hand;
    public Image m_VibrationButton;
    public Sprite m_VibrationOn;
    public Sprite m_VibrationOff;
    public Image m_SoundsButton;
    public Sprite m_SoundsOn;
    public Sprite m_SoundsOff;
    public GameObject m_PlayButton;
    public GameObject m_SettingsButton;
    public GameObject m_ButtonPanel;
    public GameObject m_SettingsContainer;
    public GameObject m_NoAdsButton;
    public Button m_UpgradeButton;
    public Text m_UpgradeCount;
    public Image m_UpgradeProgression;
    public Tweener_Scale m_UpgradeScaler;

    private Color m_ColorBuffer;

    private GameManager m_GameManager;
    private SaveManager m_SaveManager;
    private SoundManager m_SoundManager;
    private bool m_SettingsEnabled;
    private Earth m_Earth;
    private CurrencyView m_CurrencyView;

    private new void Awake()
    {
        m_ColorBuffer = Color.white;
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_SoundManager = SingletonMB<SoundManager>.Instance;
        m_Earth = SingletonMB<Earth>.Instance;
        m_CurrencyView = SingletonMB<CurrencyView>.Instance;

        m_SettingsEnabled = false;
        m_SettingsContainer.SetActive(false);
        m_GameManager.onPhaseChanged += OnPhaseChanged;
    }

    private void Start()
    {
        // The sounds button is shown only when the cohort string is exactly "Sounds".
        m_SoundsButton.gameObject.SetActive(VoodooSauce.GetPlayerCohort() == "Sounds");
    }

    private void OnPhaseChanged(GamePhase _GamePhase)
    {
        // OnSettingsButton toggles the panel, so calling it only while the panel is open closes
        // it; the call also plays a click.
        if (m_SettingsEnabled)
        {
            OnSettingsButton();
        }

        // Other phases, such as the end screens, leave the menu as it is.
        if (_GamePhase == GamePhase.GAME 
            || _GamePhase == GamePhase.CHALLENGE_MENU
            || _GamePhase == GamePhase.SKINS_MENU)
        {
            StartCoroutine(FadeMenu(false));
        }
        else if (_GamePhase == GamePhase.MAIN_MENU)
        {
            RefreshUpgradeButton();
            StartCoroutine(FadeMenu(true));
        }
    }

    private void RefreshUpgradeButton()
    {
        int backgroundCount = m_SaveManager.GetBackgroundSkinCount();
        // Once every background skin listed by SkinManager is owned, the button is disabled, with
        // a full bar and no price.
        if (backgroundCount >= SingletonMB<SkinManager>.Instance.backgroundSkins.Count)
        {
            m_UpgradeCount.enabled = false;
            m_UpgradeButton.interactable = false;
            m_UpgradeProgression.fillAmount = 1.0f;
            m_UpgradeScaler.Stop();
            return;
        }

        int currency = m_SaveManager.GetCurrency();
        // Each owned skin raises the price by a rounded step: with a target of 100 and a factor of
        // 0.5, owning 2 costs 100 + 2 * 50 = 200. OnUpgradeButton repeats this formula, so both
        // places must change together.
        int cost = Constants.c_TargetCurrency + backgroundCount * Mathf.RoundToInt(Constants.c_TargetCurrency * Constants.c_CurrencyFactor);
        float ratio = (float)currency / cost;

        m_UpgradeCount.text = cost.ToString();
        // The bar shows the missing share: 50 of 200 gives ratio 0.25 and fill 0.75, and at or
        // above the cost the fill is 0.
        m_UpgradeProgression.fillAmount = 1f - Mathf.Clamp01(ratio);

        bool upgrade = currency >= cost;
        m_UpgradeButton.interactable = upgrade;

        if (upgrade)
        {
            m_UpgradeScaler.Play();
        }
        else
        {
            m_UpgradeScaler.Stop();
        }
    }

    private IEnumerator FadeMenu(bool _InOrOut)
    {
        float time = 0.0f;

        // Fading in shows the title and tutorial before the fade and the buttons after it. Fading
        // out hides the buttons first and the title and tutorial last, so the buttons stay hidden
        // during either fade.
        if (_InOrOut)
        {
            m_Title.enabled = true;
            m_Tuto.SetActive(true);
        }
        else
        {
            m_PlayButton.SetActive(false);
            m_ButtonPanel.SetActive(false);
            if (m_SettingsButton != null)
            {
                m_SettingsButton.SetActive(false);
            }
        }

        while (time < 1.0f)
        {
            // Alpha follows time over 0.3 s, rising for a fade in and falling for a fade out.
            time += Time.deltaTime / 0.3f;
            m_ColorBuffer.a = _InOrOut ? time : 1.0f - time;
            m_Title.color = m_ColorBuffer;
            m_Slider.color = m_ColorBuffer;
            m_Hand.color = m_ColorBuffer;
            yield return null;
        }

        if (_InOrOut)
        {
            m_PlayButton.SetActive(true);
            m_ButtonPanel.SetActive(true);
            if (m_SettingsButton != null)
            {
                m_SettingsButton.SetActive(true);
            }
        }
        else
        {
            m_Title.enabled = false;
            m_Tuto.SetActive(false);
        }
    }

    public void OnPlayButton()
    {
        m_GameManager.LaunchNormalGame();
    }

    public void OnUpgradeButton()
    {
        int backgroundCount = m_SaveManager.GetBackgroundSkinCount();
        int currency = m_SaveManager.GetCurrency();
        int cost = Constants.c_TargetCurrency + backgroundCount * Mathf.RoundToInt(Constants.c_TargetCurrency * Constants.c_CurrencyFactor);
        // The cost is recomputed here from the saved values, so the purchase is checked against
        // the current balance rather than the button state.
        if (currency >= cost)
        {
            // Currency is spent before the skin is added, and RefreshUpgradeButton runs last, so
            // it prices the next skin from the new count.
            m_SaveManager.AddCurrency(-cost);

            m_SaveManager.AddBackgroundSkin();
            m_Earth.RefreshSkins();
            m_CurrencyView.SetCurrency(m_SaveManager.GetCurrency(), false);

            RefreshUpgradeButton();
        }
        // Plays whether or not the upgrade went through.
        m_SoundManager.PlayOneShot("UI_Upgrade", 1.0f);
    }

    public void OnChallengeButton()
    {
        m_GameManager.ChangePhase(GamePhase.CHALLENGE_MENU);
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }   

    public void OnSkinButton()
    {
        m_GameManager.ChangePhase(GamePhase.SKINS_MENU);
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }

    public void OnSettingsButton()
    {
        m_SettingsEnabled = !m_SettingsEnabled;

        if (m_SettingsEnabled)
        {
            m_VibrationButton.sprite = m_SaveManager.AreVibrationsEnabled() ? m_VibrationOn : m_VibrationOff;
            m_SoundsButton.sprite = m_SaveManager.AreSoundsEnabled() ? m_SoundsOn : m_SoundsOff;

            // When the premium check passes, the no-ads button is hidden.
            if (VoodooSauce.IsPremium())
            {
                m_NoAdsButton.SetActive(false);
            }
        }

        m_SettingsContainer.SetActive(m_SettingsEnabled);
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }

    public void OnNoAdsButton()
    {
        if (m_SettingsEnabled)
        {
            OnSettingsButton();
        }

        SingletonMB<PurchaseDelegate>.Instance.Purchase(Constants.c_NoAdsBundleID);
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }

    public void OnRestoreButton()
    {
        if (m_SettingsEnabled)
        {
            OnSettingsButton();
        }

        SingletonMB<PurchaseDelegate>.Instance.RestorePurchase();
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }

    public void OnVibrationButton()
    {
        // Toggles the saved flag and then reads it back; turning vibration on also vibrates the
        // device once.
        m_SaveManager.EnableVibrations(!m_SaveManager.AreVibrationsEnabled());
        if (m_SaveManager.AreVibrationsEnabled())
        {
            Handheld.Vibrate();
            m_VibrationButton.sprite = m_VibrationOn;
        }
        else
        {
            m_VibrationButton.sprite = m_VibrationOff;
        }
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }

    public void OnSoundButton()
    {
        // The new state is applied through SoundManager and then read back from SaveManager to
        // pick the sprite.
        m_SoundManager.EnableSounds(!m_SaveManager.AreSoundsEnabled());
        if (m_SaveManager.AreSoundsEnabled())
        {
            m_SoundsButton.sprite = m_SoundsOn;
        }
        else
        {
            m_SoundsButton.sprite = m_SoundsOff;
        }
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }

    public void OnPolicyButton()
    {
        VoodooSauce.ShowGDPRSettings(null);
    }
}
