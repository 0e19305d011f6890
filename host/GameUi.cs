// The game scene's canvas: the menu, the HUD and the panels, each button and toggle wired to its view.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
  /// <summary>
  /// Builds the single 1080 by 1920 canvas and every view under it. Each Btn or Tog call wires its
  /// handler as it creates the control, so the views' methods are bound before the scene runs a
  /// frame.
  /// </summary>
  static void GameCanvas()
  {
    RectTransform canvas = Canvas();

    // Main menu: title, tutorial hint with the play zone and the cohort layouts, buttons, settings.
    MenuView menu = Ui("MenuView", canvas).gameObject.AddComponent<MenuView>();
    Transform m = menu.transform;
    menu.m_Title = Txt("Title", m, "Protect the bubble");
    menu.m_Tuto = Ui("Tuto", m).gameObject;
    Transform tuto = menu.m_Tuto.transform;
    menu.m_Slider = Img("Slider", tuto);
    menu.m_Hand = Img("Hand", tuto);
    // MenuView keeps no field for PlayZone; it exists only as a child of the tutorial hint.
    Img("PlayZone", tuto).gameObject.AddComponent<PlayZone>();
    MenuViewSwitcher switcher = Ui("MenuViewSwitcher", tuto).gameObject.AddComponent<MenuViewSwitcher>();
    // The three cohort layouts are Text objects built inactive, so none shows until the switcher
    // enables one.
    switcher.m_ControlMenuView = Layout("ControlLayout", switcher.transform, "Drag the ball");
    switcher.m_SpecialMenuView_1 = Layout("Layout_1", switcher.transform, "Drag the ball to save the creature");
    switcher.m_SpecialMenuView_2 = Layout("Layout_2", switcher.transform, "Keep the blocks off the bubble");
    // The menu's Play shares its name with the challenge view's Play. When both are active, press
    // needs an index to choose between them.
    menu.m_PlayButton = Btn("Play", m, menu.OnPlayButton).gameObject;
    menu.m_SettingsButton = Btn("Settings", m, menu.OnSettingsButton).gameObject;
    menu.m_ButtonPanel = Ui("ButtonPanel", m).gameObject;
    Transform panel = menu.m_ButtonPanel.transform;
    Btn("Challenges", panel, menu.OnChallengeButton);
    Btn("Skins", panel, menu.OnSkinButton);
    menu.m_UpgradeButton = Btn("Upgrade", panel, menu.OnUpgradeButton);
    // The count and the ring are children of the Upgrade button. The Tweener_Scale on the button
    // pulses the whole button between scale 1 and 1.1, which show prints as x followed by the
    // scale.
    menu.m_UpgradeCount = Txt("UpgradeCount", menu.m_UpgradeButton.transform);
    menu.m_UpgradeProgression = Img("UpgradeRing", menu.m_UpgradeButton.transform, "Ring");
    menu.m_UpgradeScaler = menu.m_UpgradeButton.gameObject.AddComponent<Tweener_Scale>();
    menu.m_SettingsContainer = Ui("SettingsPanel", m).gameObject;
    Transform settings = menu.m_SettingsContainer.transform;
    // Sprites for each state of the two settings buttons; both buttons start with their On sprite.
    menu.m_VibrationOn = new Sprite("VibrationOn");
    menu.m_VibrationOff = new Sprite("VibrationOff");
    menu.m_SoundsOn = new Sprite("SoundsOn");
    menu.m_SoundsOff = new Sprite("SoundsOff");
    // GetComponent<Image> finds an Image because Btn builds on Img, which added one.
    menu.m_VibrationButton = Btn("Vibration", settings, menu.OnVibrationButton, "VibrationOn").GetComponent<Image>();
    menu.m_SoundsButton = Btn("Sounds", settings, menu.OnSoundButton, "SoundsOn").GetComponent<Image>();
    menu.m_NoAdsButton = Btn("NoAds", settings, menu.OnNoAdsButton).gameObject;
    Btn("Restore", settings, menu.OnRestoreButton);
    Btn("Privacy", settings, menu.OnPolicyButton);
    // Turned 10 degrees, so show lists it with 10deg.
    Img("CrossPromo", panel, "CrossPromo").gameObject.AddComponent<CrossPromoView>().transform.localRotation = Quaternion.Euler(0f, 0f, 10f);

    // HUD: score or time left, best score, stack counter, bonus messages and score popups.
    ScoreView score = Ui("ScoreView", canvas).gameObject.AddComponent<ScoreView>();
    Transform s = score.transform;
    score.m_Text = Txt("Score", s, "0");
    score.m_BestScoreTitle = Txt("BestScoreTitle", s, "Best");
    score.m_BestScore = Txt("BestScore", s, "0");
    score.m_StackContainer = Ui("StackContainer", s);
    score.m_Stacking = Txt("Stacking", score.m_StackContainer);
    score.m_Bonus = Txt("Bonus", s);
    score.m_ScoreEffect = Prefab("Prefabs/UI/ScoreEffect");
    score.m_StackCurve = Curve(0f, 0f, 1f, 1f);

    CurrencyView currency = Ui("CurrencyView", canvas).gameObject.AddComponent<CurrencyView>();
    currency.m_Container = Ui("CoinCounter", currency.transform);
    Img("CoinIcon", currency.m_Container, "Coin");
    currency.m_Text = Txt("Coins", currency.m_Container, "0");

    LifeView life = Ui("LifeView", canvas).gameObject.AddComponent<LifeView>();
    // LifeView carries a CanvasGroup. While its alpha is 0, show skips LifeView and its bar,
    // because OnCanvas stops at a faded group.
    life.gameObject.AddComponent<CanvasGroup>();
    life.m_Bar = Img("LifeBar", life.transform, "Bar");

    // A white image at alpha 0 with no sprite. UiLine returns null for it, so show never lists it.
    Img("FlashView", canvas).gameObject.AddComponent<FlashView>().GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

    // Only the prefab is set; the container starts with no children.
    Ui("BonusContainerView", canvas).gameObject.AddComponent<BonusContainerView>().m_BonusPrefab = Prefab("Prefabs/UI/BonusView");

    // Challenges menu: the categories, the list of the chosen one, its text and Play.
    ChallengeView challenges = Ui("ChallengeView", canvas).gameObject.AddComponent<ChallengeView>();
    Transform c = challenges.transform;
    // List builds the list so that its content object carries a ToggleGroup.
    challenges.m_ScrollRect = List("ChallengeList", c);
    challenges.m_ChallengePrefab = Prefab("Prefabs/UI/ChallengeEntry");
    challenges.m_ChallengeText = Txt("ChallengeText", c, "Select a challenge");
    challenges.m_ChallengeButton = Btn("Play", c, challenges.PlayChallenge).gameObject;
    challenges.m_ToPassColor = Color.white;
    challenges.m_PassedColor = new Color(0.3f, 0.8f, 0.3f);
    ToggleGroup categories = Ui("Categories", c).gameObject.AddComponent<ToggleGroup>();
    // Easy starts on and the other two start off, all in one ToggleGroup.
    Tog("Easy", categories.transform, categories, true, challenges.OnEasyChanged);
    Tog("Medium", categories.transform, categories, false, challenges.OnMediumChanged);
    Tog("Hard", categories.transform, categories, false, challenges.OnHardChanged);
    // Exit also names the skins view's button, and Continue names the buttons of both end views.
    // Press picks only among active objects.
    Btn("Exit", c, challenges.OnExitButton);

    ChallengeEndView challengeEnd = Ui("ChallengeEndView", canvas).gameObject.AddComponent<ChallengeEndView>();
    challengeEnd.m_SuccessImage = Img("SuccessImage", challengeEnd.transform);
    challengeEnd.m_FailImage = Img("FailImage", challengeEnd.transform);
    challengeEnd.m_Text = Txt("ChallengeResult", challengeEnd.transform);
    challengeEnd.m_Continue = Btn("Continue", challengeEnd.transform, challengeEnd.OnContinueButton).gameObject;

    NormalEndView normalEnd = Ui("NormalEndView", canvas).gameObject.AddComponent<NormalEndView>();
    // m_RestartButton holds an Image with neither a Selectable nor a pointer-down handler, so
    // press cannot reach it by name.
    normalEnd.m_RestartButton = Img("RestartImage", normalEnd.transform);
    normalEnd.m_Continue = Btn("Continue", normalEnd.transform, normalEnd.OnContinueButton).gameObject;

    // Save me: the continue offer with its filling ring, and GameOver.
    SaveMeView saveMe = Ui("SaveMeView", canvas).gameObject.AddComponent<SaveMeView>();
    // The ring's Button is added by hand rather than through Btn, because its handler is a method
    // of the SaveMeButton, which must exist first.
    SaveMeButton ring = Img("SaveMe", saveMe.transform).gameObject.AddComponent<SaveMeButton>();
    ring.gameObject.AddComponent<Button>().onClick.AddListener(ring.OnButtonClicked);
    // The ring keeps a reference back to its view; the ring's fill image is its own child.
    ring.m_SaveMeView = saveMe;
    ring.m_SaveMeLevel = Img("SaveMeRing", ring.transform, "Ring");
    // The ring's duration is five seconds.
    ring.m_SaveMeDuration = 5f;
    Btn("GameOver", saveMe.transform, saveMe.OnGameOverButton);

    DailyRewardView daily = Ui("DailyRewardView", canvas).gameObject.AddComponent<DailyRewardView>();
    daily.m_DayText = Txt("Day", daily.transform);
    daily.m_RewardText = Txt("Reward", daily.transform);
    Btn("Claim", daily.transform, daily.OnClaim);

    // Skins menu: Monster and Circle lists, the locked skin's description, Unlock and Exit.
    SkinView skins = Ui("SkinView", canvas).gameObject.AddComponent<SkinView>();
    Transform k = skins.transform;
    skins.m_ScrollRect = List("SkinList", k);
    skins.m_SkinPrefab = Prefab("Prefabs/UI/SkinEntry");
    skins.m_DescriptionText = Txt("Description", k);
    ToggleGroup kinds = Ui("SkinCategories", k).gameObject.AddComponent<ToggleGroup>();
    // Monster starts on and Circle off, both in one group.
    Tog("Monster", kinds.transform, kinds, true, skins.OnMonsterChanged);
    Tog("Circle", kinds.transform, kinds, false, skins.OnCircleChanged);
    Btn("Unlock", k, skins.UnlockSkin);
    Btn("Exit", k, skins.OnExitButton);

    SkinRewardView reward = Ui("SkinRewardView", canvas).gameObject.AddComponent<SkinRewardView>();
    reward.m_Container = Ui("SkinReward", reward.transform).gameObject;
    // The reward container holds the text, the image and Next, which calls ShowNextReward.
    reward.m_Text = Txt("RewardText", reward.m_Container.transform, "New skin!");
    reward.m_Image = Img("RewardImage", reward.m_Container.transform);
    Btn("Next", reward.m_Container.transform, reward.ShowNextReward);
  }

  /// <summary>A menu layout for a cohort, off until MenuViewSwitcher turns one on.</summary>
  static GameObject Layout(string name, Transform parent, string hint)
  {
    // The Text object is the layout itself, so the hint is its only content.
    GameObject layout = Txt(name, parent, hint).gameObject;
    layout.SetActive(false);
    return layout;
  }
}
