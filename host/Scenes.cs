// The scenes as Unity scene files would hold them: objects, components, inspector values, prefab
// references and the buttons' handlers. Build index = order in Register.
using EmptyGame.Misc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
  /// <summary>
  /// Build indices follow this order: Preload 0, Game 1, BallDemo 2, HapticDemo 3. GameHost.Start
  /// with no name loads index 0.
  /// </summary>
  public static void Register()
  {
    // The list is cleared first, so the indices start at 0 on every Start.
    EngineHost.ClearScenes();
    EngineHost.RegisterScene("Preload", Preload);
    EngineHost.RegisterScene("Game", Game);
    EngineHost.RegisterScene("BallDemo", BallDemo);
    EngineHost.RegisterScene("HapticDemo", HapticDemo);
  }

  static void Preload()
  {
    Obj("Preload").AddComponent<Preload>();
  }

  /// <summary>A ball that falls on "Platform (8)" and bounces up into "Platform (1)", between walls.</summary>
  static void BallDemo()
  {
    SceneCamera();
    // Row i becomes Platform (i + 1), so the ceiling is Platform (1) and the floor is Platform
    // (8).
    float[][] platforms = { // x, y, width, height: a ceiling, four walls, two ledges and the floor
      new[] { 0f, 4.8f, 6f, 0.4f }, new[] { -2.8f, 2f, 0.4f, 4f }, new[] { -2.8f, -2f, 0.4f, 4f },
      new[] { 2.8f, 2f, 0.4f, 4f }, new[] { 2.8f, -2f, 0.4f, 4f }, new[] { -1.8f, 0.5f, 1f, 0.3f },
      new[] { 1.8f, 0.5f, 1f, 0.3f }, new[] { 0f, -4.5f, 6f, 0.4f } };
    for (int i = 0; i < platforms.Length; i++)
    {
      float[] p = platforms[i];
      SpriteRenderer platform = SpriteObj("Platform (" + (i + 1) + ")", null, p[0], p[1], "Platform");
      // The drawn size and the collider size come from the same width and height, so what shows is
      // what collides.
      platform.size = new Vector2(p[2], p[3]);
      platform.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(p[2], p[3]);
    }
    GameObject ball = SpriteObj("Ball", null, 0f, 2f, "Ball").gameObject;
    // A dynamic body with no kinematic flag, so gravity drops it from y 2 toward the floor.
    ball.AddComponent<Rigidbody2D>();
    ball.AddComponent<CircleCollider2D>().radius = 0.5f;
    ball.AddComponent<BallScript>();
    DemoButtons();
  }

  static void HapticDemo()
  {
    SceneCamera();
    DemoButtons();
  }

  static void DemoButtons()
  {
    RectTransform canvas = Canvas();
    // Both demo scenes get the same pair of buttons, one for each demo scene.
    CommonScripts common = Ui("CommonScripts", canvas).gameObject.AddComponent<CommonScripts>();
    Btn("BallDemo", common.transform, common.doLoadBallDemoScene);
    Btn("HapticDemo", common.transform, common.doLoadHapticDemoScene);
  }

  // Helpers.

  static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
  {
    GameObject go = new GameObject(name);
    // SetParent with false keeps local values, and the position is set afterwards, so x, y and z
    // are relative to the parent. With no parent they are world values.
    if (parent != null) go.transform.SetParent(parent, false);
    go.transform.localPosition = new Vector3(x, y, z);
    return go;
  }

  static SpriteRenderer SpriteObj(string name, Transform parent, float x, float y, string sprite, string material = null)
  {
    SpriteRenderer r = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
    r.sprite = new Sprite(sprite);
    // A material is set only when a name is given; otherwise the renderer keeps its default.
    if (material != null) r.material = new Material(material);
    return r;
  }

  static MeshRenderer Mesh(string name, Transform parent, float x, float y, float z)
  {
    MeshRenderer r = Obj(name, parent, x, y, z).AddComponent<MeshRenderer>();
    // The material is named after the object.
    r.material = new Material(name);
    return r;
  }

  static Camera SceneCamera()
  {
    GameObject go = Obj("Main Camera", null, 0f, 0f, -10f);
    // Camera.main looks up the MainCamera tag, and GameHost relies on Camera.main for touch, move
    // and show.
    go.tag = "MainCamera";
    Camera cam = go.AddComponent<Camera>();
    cam.orthographic = true;
    return cam;
  }

  static GameObject Prefab(string path) => Resources.Load<GameObject>(path);

  /// <summary>A curve from (time, value) pairs.</summary>
  static AnimationCurve Curve(params float[] tv)
  {
    // Values are read two at a time. With an odd count, integer division drops the last value, so
    // Curve(0, 1, 500) makes the single key (0, 1).
    Keyframe[] keys = new Keyframe[tv.Length / 2];
    for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(tv[i * 2], tv[i * 2 + 1]);
    return new AnimationCurve(keys);
  }

  static RectTransform Canvas()
  {
    RectTransform canvas = Ui("Canvas", null);
    canvas.gameObject.AddComponent<Canvas>();
    // The canvas is 1080 by 1920.
    canvas.sizeDelta = new Vector2(1080f, 1920f);
    return canvas;
  }

  static RectTransform Ui(string name, Transform parent) => Obj(name, parent).AddComponent<RectTransform>();

  static Text Txt(string name, Transform parent, string text = "")
  {
    Text t = Ui(name, parent).gameObject.AddComponent<Text>();
    t.text = text;
    return t;
  }

  static Image Img(string name, Transform parent, string sprite = null)
  {
    Image image = Ui(name, parent).gameObject.AddComponent<Image>();
    if (sprite != null) image.sprite = new Sprite(sprite);
    return image;
  }

  static Button Btn(string name, Transform parent, UnityAction onClick, string sprite = null)
  {
    // Built on Img, so every button also carries an Image that show can list.
    Button b = Img(name, parent, sprite).gameObject.AddComponent<Button>();
    b.onClick.AddListener(onClick);
    return b;
  }

  static Toggle Tog(string name, Transform parent, ToggleGroup group, bool on, UnityAction<bool> onChange)
  {
    Toggle t = Img(name, parent).gameObject.AddComponent<Toggle>();
    t.group = group;
    // The group is set first so the starting state joins it. isOn is set before the listener is
    // added, so the starting state never reaches onChange.
    t.isOn = on;
    t.onValueChanged.AddListener(onChange);
    return t;
  }

  /// <summary>A ScrollRect whose content holds a ToggleGroup, as the list views expect.</summary>
  static ScrollRect List(string name, Transform parent)
  {
    ScrollRect scroll = Img(name, parent).gameObject.AddComponent<ScrollRect>();
    // The content is named after the list plus "Content" and holds the ToggleGroup; scroll.content
    // points at it.
    RectTransform content = Ui(name + "Content", scroll.transform);
    content.gameObject.AddComponent<ToggleGroup>();
    scroll.content = content;
    return scroll;
  }
}
