/*
 * Shows the challenge result screen. On every game phase change it hides the success and fail
 * images, the text and the continue button. Only for CHALLENGE_END does it then show the outcome
 * chosen by GameManager.isChallengeSuccess, with its localized text and sound. Continue returns to
 * the challenge menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeEndView : SingletonMB<ChallengeEndView>
{
    public Image m_SuccessImage;
    public Image m_FailImage;
    public Text m_Text;
    public GameObject m_Continue;

    private GameManager m_GameManager;
    private LocalizationManager m_LocalizationManager;
    private SoundManager m_SoundManager;

    private new void Awake()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_LocalizationManager = SingletonMB<LocalizationManager>.Instance;
        m_SoundManager = SingletonMB<SoundManager>.Instance;
        m_GameManager.onPhaseChanged += OnPhaseChanged;
    }

    private void OnPhaseChanged(GamePhase _GamePhase)
    {
        // Resetting everything first means any phase other than CHALLENGE_END leaves the screen
        // fully hidden.
        m_FailImage.enabled = false;
        m_SuccessImage.enabled = false;
        m_Text.enabled = false;
        m_Continue.SetActive(false);

        if (_GamePhase == GamePhase.CHALLENGE_END)
        {
            if (m_GameManager.isChallengeSuccess)
            {
                m_Text.text = m_LocalizationManager.GetText("Challenge_Success");
                m_SuccessImage.enabled = true;
                m_SoundManager.PlayOneShot("SuccessChallenge", 1.0f);
            }
            else
            {
                m_Text.text = m_LocalizationManager.GetText("Challenge_Failed");
                m_FailImage.enabled = true;
                m_SoundManager.PlayOneShot("FailedChallenge", 1.0f);
            }
            // Continue and text are shown for both outcomes; only the image, the text key and the
            // sound differ.
            m_Continue.SetActive(true);
            m_Text.enabled = true;
        }
    }

    public void OnContinueButton()
    {
        SingletonMB<GameManager>.Instance.ChangePhase(GamePhase.CHALLENGE_MENU);
    }
}
