/*
 * Lists the challenges of the selected difficulty as toggles in a scroll view and lets the player
 * pick one and launch it. Choosing a category clears the selection and calls Load. Load rebuilds
 * the list from Resources, sorted by each challenge's m_Index and tinted by whether SaveManager
 * records it as passed. Toggling an entry calls SelectChallenge, which shows the challenge text
 * and the play button. PlayChallenge hands the current selection to GameManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeView : SingletonMB<ChallengeView>
{
    public ScrollRect m_ScrollRect;
    public GameObject m_ChallengePrefab;
    public Text m_ChallengeText;
    public GameObject m_ChallengeButton;
    public Color m_ToPassColor;
    public Color m_PassedColor;

    /// <summary>
    /// Set to EASY in Awake, so the first Load shows the easy list.
    /// </summary>
    private ChallengeCategory m_SelectedCategory;
    private ChallengeData m_SelectedChallenge;
    private List<ChallengeData> m_Challenges;
    private RectTransform m_Content;
    private ToggleGroup m_ToggleGroup;
    private Vector2 m_Value;

    private GameManager m_GameManager;
    private SaveManager m_SaveManager;
    private LocalizationManager m_LocalizationManager;
    private SoundManager m_SoundManager;

    private new void Awake()
    {
        m_Content = m_ScrollRect.content;
        m_ToggleGroup = m_Content.GetComponent<ToggleGroup>();
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_LocalizationManager = SingletonMB<LocalizationManager>.Instance;
        m_SoundManager = SingletonMB<SoundManager>.Instance;
        m_Challenges = new List<ChallengeData>();
        m_SelectedCategory = ChallengeCategory.EASY;
    }

    public void Load()
    {
        // Hidden until a challenge is picked, because the rebuilt list starts with no selection.
        m_ChallengeButton.SetActive(false);
        m_Challenges.Clear();

        // Destroy is deferred to the end of the frame, so childCount does not shrink during this
        // loop and every old entry is removed.
        for (int i = 0; i < m_Content.childCount; i++)
        {
            Destroy(m_Content.GetChild(i).gameObject);
        }

        ChallengeData[] challenges = null;
        switch (m_SelectedCategory)
        {
            case ChallengeCategory.EASY:
                challenges = Resources.LoadAll<ChallengeData>("Data/Challenges/Easy");
                break;
            case ChallengeCategory.MEDIUM:
                challenges = Resources.LoadAll<ChallengeData>("Data/Challenges/Medium");
                break;
            case ChallengeCategory.HARD:
                challenges = Resources.LoadAll<ChallengeData>("Data/Challenges/Hard");
                break;
        }

        for (int i = 0; i < challenges.Length; i++)
        {
            m_Challenges.Add(challenges[i]);
        }

        // Sorting makes the displayed numbers follow m_Index: challenges with m_Index 7, 2 and 5
        // are labelled 3, 1 and 2.
        m_Challenges.Sort((ChallengeData x, ChallengeData y) => { return x.m_Index.CompareTo(y.m_Index); });

        for (int i = 0; i < m_Challenges.Count; i++)
        {
            ChallengeData data = m_Challenges[i];

            GameObject instance = Instantiate(m_ChallengePrefab, m_Content);
            Image image = instance.GetComponent<Image>();
            if (m_SaveManager.HasPassedChallenge(data.m_SaveId))
            {
                image.color = m_PassedColor;
            }
            else
            {
                image.color = m_ToPassColor;
            }
            Toggle toggle = instance.GetComponent<Toggle>();
            toggle.group = m_ToggleGroup;
            Text text = instance.GetComponentInChildren<Text>();
            // data is declared inside the loop, so each listener captures its own challenge. The
            // bool is ignored, so a state change in either direction selects this entry's
            // challenge.
            toggle.onValueChanged.AddListener((bool a) => { SelectChallenge(data); } );
            text.text = (i + 1).ToString();
        }
    }

    public void OnScrollValueChanged(Vector2 _Value)
    {
        m_Value = _Value;
    }

    /// <summary>
    /// Only a toggle turning on switches category; a call with false does nothing.
    /// </summary>
    public void OnEasyChanged(bool _Changed)
    {
        if (_Changed)
        {
            SelectCategory(ChallengeCategory.EASY);
        }
    }

    public void OnMediumChanged(bool _Changed)
    {
        if (_Changed)
        {
            SelectCategory(ChallengeCategory.MEDIUM);
        }
    }

    public void OnHardChanged(bool _Changed)
    {
        if (_Changed)
        {
            SelectCategory(ChallengeCategory.HARD);
        }
    }

    private void SelectCategory(ChallengeCategory _Category)
    {
        // Clearing the selection first resets the text to the localized prompt and hides the play
        // button before the new category's list is built.
        SelectChallenge(null);
        m_SelectedCategory = _Category;
        Load();
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
    }

    public void SelectChallenge(ChallengeData _Data)
    {
        m_SelectedChallenge = _Data;
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);

        if (_Data == null)
        {
            m_ChallengeText.text = SingletonMB<LocalizationManager>.Instance.GetText("Challenge_Select");
            m_ChallengeText.enabled = true;
            m_ChallengeButton.SetActive(false);
        }
        else
        {
            m_ChallengeText.text = _Data.GetText();
            m_ChallengeText.enabled = true;
            m_ChallengeButton.SetActive(true);
        }
    }

    public void PlayChallenge()
    {
        // The play button is shown only after SelectChallenge received a non-null challenge.
        m_GameManager.LaunchChallenge(m_SelectedChallenge);
    }

    public void OnExitButton()
    {
        m_SoundManager.PlayOneShot("UI_Click", 1.0f);
        SingletonMB<GameManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
    }
}
