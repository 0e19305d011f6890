// The game scene's world: the camera, the managers, the ball, the creature's bubble, the planet and
// the level backdrop (the canvas is in GameUi.cs). The view is 6 units wide and 10.66 high.
using EmptyGame.Misc;
using UnityEngine;

public static partial class Scenes
{
  /// <summary>
  /// Builds the Game scene, build index 1 in Register, in a set order: the camera, then the canvas,
  /// then the managers, then the world objects.
  /// </summary>
  static void Game()
  {
    // Main Camera: FixedWidthCamera sizes the view before MainCamera reads its bounds.
    Camera cam = SceneCamera();
    GameObject camera = cam.gameObject;
    camera.AddComponent<FixedWidthCamera>();
    MainCamera main = camera.AddComponent<MainCamera>();
    // These are children of the camera, which sits at world z -10. Background at local z 20 lies
    // at world z 10, and RiseUpBackground at local z 19 lies at world z 9, one unit nearer the
    // camera. Rain at local z 10 lies at world z 0.
    main.m_Background = Mesh("Background", camera.transform, 0f, 0f, 20f);
    main.m_Rain = Obj("Rain", camera.transform, 0f, 0f, 10f);
    main.m_Rain.AddComponent<ParticleSystem>();
    // Rain starts inactive, and nothing in this scene's setup turns it on.
    main.m_Rain.SetActive(false);
    main.m_RiseUpBackground = Mesh("RiseUpBackground", camera.transform, 0f, 0f, 19f).gameObject;
    main.m_TopFeverColor = new Color(1f, 0.4f, 0.2f);
    main.m_BottomFeverColor = new Color(1f, 0.8f, 0.2f);
    camera.AddComponent<CameraShake>();
    camera.AddComponent<EnableCameraDepthInForward>();
    camera.AddComponent<FPSManager>();
    camera.AddComponent<FPSDisplayer>();

    // The canvas comes before the managers, so that its views hear each phase change first.
    GameCanvas();

    // Managers.
    GameObject managers = Obj("Managers");
    managers.AddComponent<GameManager>();
    managers.AddComponent<SaveManager>();
    SoundManager sound = managers.AddComponent<SoundManager>();
    sound.m_Source = managers.AddComponent<AudioSource>();
    // The one object carries two AudioSources. The first plays Sounds/Music in a loop; the second
    // is left without a clip.
    sound.m_Source.clip = Resources.Load<AudioClip>("Sounds/Music");
    sound.m_Source.loop = true;
    sound.m_PitchedSource = managers.AddComponent<AudioSource>();
    managers.AddComponent<LocalizationManager>();
    managers.AddComponent<HapticFeedback>();
    managers.AddComponent<AchievementManager>();
    managers.AddComponent<SkinManager>().m_WhiteRingSprite = new Sprite("WhiteRing");
    managers.AddComponent<StackManager>();
    managers.AddComponent<BonusManager>().m_PowerSprite = new Sprite("Power");
    PatternGenerator patterns = managers.AddComponent<PatternGenerator>();
    // Curve makes two keys, (0, 1) and (500, 0.4), so the rate runs from 1 down to 0.4 over times
    // 0 to 500.
    patterns.m_GenRateCurve = Curve(0f, 1f, 500f, 0.4f);
    patterns.m_Currency = Prefab("Prefabs/Currency");
    managers.AddComponent<PurchaseDelegate>();
    managers.AddComponent<DontDestroyOnLoad>();
    managers.AddComponent<ForcePreload>();

    // The ball the player drags.
    SpriteRenderer ballRenderer = SpriteObj("Player", null, 0f, -1f, "Ball_Default", "Player");
    GameObject ball = ballRenderer.gameObject;
    ball.tag = "Player";
    ball.layer = LayerMask.NameToLayer("Player");
    ball.AddComponent<CircleCollider2D>().radius = 0.4f;
    // The body is kinematic, so physics never moves the ball. Its collider radius of 0.4 is set
    // apart from Player's m_Radius of 0.5.
    ball.AddComponent<Rigidbody2D>().isKinematic = true;
    Player player = ball.AddComponent<Player>();
    player.m_AmpFactor = 1.2f;
    player.m_Sensibility = 0.5f;
    player.m_Radius = 0.5f;
    player.m_HitEffect = Prefab("Prefabs/Effects/Hit");
    player.m_SideHitEffect = Prefab("Prefabs/Effects/SideHit");
    player.m_HeavyHitEffect = Prefab("Prefabs/Effects/HeavyHit");
    player.m_HitPowerEffect = Prefab("Prefabs/Effects/PowerHit");
    player.m_TriangleEffect = Prefab("Prefabs/Effects/Triangle");
    player.m_YCurve = Curve(0f, 0f, 1f, 1f);

    // The creature's bubble near the bottom of the view; a block that touches it ends the round.
    GameObject dieZoneObject = Obj("DieZone", null, 0f, -4f);
    dieZoneObject.AddComponent<CircleCollider2D>().radius = 0.5f;
    DieZone dieZone = dieZoneObject.AddComponent<DieZone>();
    Transform z = dieZoneObject.transform;
    dieZone.m_Bubble = SpriteObj("Bubble", z, 0f, 0f, "Bubble", "Bubble");
    dieZone.m_Monster = SpriteObj("Monster", z, 0f, 0f, "Monster_Default", "Monster");
    dieZone.m_Monster.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
    // CircularMovement keeps the creature circling its starting local position (0, 0) at radius
    // 0.1, moving 2 radians a second.
    dieZone.m_Monster.gameObject.AddComponent<CircularMovement>();
    GameObject trail = Obj("Trail", dieZone.m_Monster.transform);
    // The LineRenderer goes on before ManualTrail, because ManualTrail's Awake fetches it with
    // GetComponent.
    trail.AddComponent<LineRenderer>();
    dieZone.m_TrailEffect = trail.AddComponent<ManualTrail>();
    // With offset 2, each older trail point drifts down 2 units a second.
    dieZone.m_TrailEffect.offset = 2f;
    dieZone.m_DieEffect = Obj("DieEffect", z).AddComponent<ParticleSystem>();
    // Turned off at load, so the die particles play only when something starts them.
    dieZone.m_DieEffect.playOnAwake = false;
    dieZone.m_Ground = SpriteObj("Ground", z, 0f, -1.2f, "Ground").transform;
    dieZone.m_DestGround = Obj("DestGround", z, 0f, -4f).transform;
    dieZone.m_GroundDuration = 1f;
    dieZone.m_GroundCurve = Curve(0f, 0f, 1f, 1f);
    dieZone.m_TutoBubble = SpriteObj("TutoBubble", z, 1.2f, 1.6f, "TutoBubble").gameObject;
    dieZone.m_TutoText = Obj("TutoText", dieZone.m_TutoBubble.transform).AddComponent<TextMesh>();

    // The planet: one child per background skin (Data/Skins/Background m_ObjectName), shown as bought.
    Earth earth = SpriteObj("Earth", null, 0f, -4.9f, "Earth").gameObject.AddComponent<Earth>();
    earth.m_PopEffect = Prefab("Prefabs/Effects/Pop");
    BackgroundSkinData[] skins = Resources.LoadAll<BackgroundSkinData>("Data/Skins/Background");
    // Sorted by m_Index, so the children's order and positions follow the index, not the order the
    // resources load in.
    System.Array.Sort(skins, (a, b) => a.m_Index.CompareTo(b.m_Index));
    for (int i = 0; i < skins.Length; i++)
      SpriteObj(skins[i].m_ObjectName, earth.transform, -2.25f + 1.5f * i, 0.2f, skins[i].m_ObjectName).gameObject.SetActive(false);

    // The level backdrop: the clouds sweep from top to bottom and the level number counts up.
    MovingBg level = Obj("LevelBackdrop", null, 0f, 0f, 10f).AddComponent<MovingBg>();
    Transform l = level.transform;
    level.m_ChangeRate = 5f;
    level.m_TransitionDuration = 3f;
    // TopPoint and BottomPoint at y +6 and -6 lie just outside the view, whose half height is
    // 10.66 / 2 = 5.33.
    level.m_TopPoint = Obj("TopPoint", l, 0f, 6f).transform;
    level.m_BottomPoint = Obj("BottomPoint", l, 0f, -6f).transform;
    // Mesh names each material after its object, so Top, Clouds and Bottom each get their own
    // material.
    level.m_Top = Mesh("Top", l, 0f, 3f, 1f);
    level.m_Clouds = Mesh("Clouds", l, 0f, 6f, 0f);
    level.m_Bottom = Mesh("Bottom", l, 0f, -3f, 1f);
    level.m_NumberText = Obj("Level", l, 0f, 3.5f).AddComponent<TextMesh>();
    level.m_Colors = new System.Collections.Generic.List<Color> { new Color(0.2f, 0.3f, 0.6f), new Color(0.4f, 0.2f, 0.5f), new Color(0.1f, 0.5f, 0.4f) };

  }
}
