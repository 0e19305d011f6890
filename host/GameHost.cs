// The start: plays the engine's part for a player: registers the scenes, loads one and runs typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameHost
{
  static Vector3 s_Finger;

  /// <summary>
  /// Registers the scenes, loads scene 0, or the one named, and runs a frame. Random starts from the same seed, so
  /// the same commands replay the same game.
  /// </summary>
  public static void Start(string scene)
  {
    EngineHost.Reset();
    UnityEngine.Random.InitState(1);
    Scenes.Register();
    if (scene == null) EngineHost.LoadSceneNow(0);
    else EngineHost.LoadSceneNow(scene);
    EngineHost.Frame(); // the first frame: Preload's scene load is done in it
  }

  /// <summary>Runs one command: press, touch, move, release, wait, focus or show.</summary>
  public static void Run(string commandLine)
  {
    string[] w = commandLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0 || w[0].StartsWith("#")) return;
    try
    {
      switch (w[0])
      {
        case "press": Press(w.Skip(1).ToArray()); return;
        case "touch":
        case "move":
          s_Finger = Camera.main.WorldToScreenPoint(new Vector3(Num(w[1]), Num(w[2]), 0f));
          EngineHost.SetFinger(true, s_Finger);
          return;
        case "release": EngineHost.SetFinger(false, s_Finger); return;
        case "wait": EngineHost.Run(Num(w[1])); return;
        case "focus": EngineHost.SetFocus(w[1] == "on"); return;
        case "show": Show(); return;
      }
    }
    catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { }
    Console.WriteLine("commands: press NAME [N], touch X Y, move X Y, release, wait SECONDS, focus on|off, show");
  }

  static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

  static string Num(float f) => (Math.Round(f, 2) + 0.0).ToString(CultureInfo.InvariantCulture);

  static string Hex(float f) => Mathf.RoundToInt(f * 255f).ToString("X2");

  /// <summary>Presses the Nth (default first) on-screen object named NAME (or NAME(Clone)).</summary>
  static void Press(string[] a)
  {
    int n = 1;
    if (a.Length > 1 && int.TryParse(a[a.Length - 1], out n)) a = a.Take(a.Length - 1).ToArray();
    else n = 1;
    string name = string.Join(" ", a);
    List<GameObject> found = EngineHost.SceneObjects.Where(g => g.activeInHierarchy
      && (g.name == name || g.name == name + "(Clone)")
      && (g.GetComponent<Selectable>() != null || g.GetComponent<IPointerDownHandler>() != null)).ToList();
    if (found.Count < n)
    {
      Console.WriteLine(name + " is not on screen");
      return;
    }
    GameObject go = found[n - 1];
    Selectable s = go.GetComponent<Selectable>();
    try
    {
      if (s != null && !s.interactable)
        Console.WriteLine(name + " is not interactable");
      else if (s is Button b)
        b.onClick.Invoke();
      else if (s is Toggle t)
        t.isOn = true;
      else
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
          h.OnPointerDown(new PointerEventData());
    }
    catch (Exception e) { EngineHost.Report("press " + name, e); } // as the event system: logged, and the game goes on
  }

  /// <summary>
  /// Prints the screen: the canvas's texts, buttons, toggles and images with a sprite, the GUI labels,
  /// then the world's sprites, playing particle systems and texts inside the camera's view.
  /// </summary>
  static void Show()
  {
    List<GameObject> all = EngineHost.SceneObjects.Where(g => g.activeInHierarchy).ToList();
    foreach (GameObject g in all.Where(g => OnCanvas(g.transform)))
    {
      Text text = g.GetComponent<Text>();
      if (text != null && text.enabled && text.text != "") Console.WriteLine(g.name + ": " + text.text.Trim().Replace("\n", " / "));
      string line = UiLine(g);
      if (line != null) Console.WriteLine(line);
    }
    foreach (string label in EngineHost.GuiLabels) Console.WriteLine(label);
    Camera cam = Camera.main;
    foreach (GameObject g in all)
    {
      Vector3 p = g.transform.position, v = cam != null ? cam.WorldToViewportPoint(p) : Vector3.zero;
      if (cam == null || v.x < 0f || v.x > 1f || v.y < 0f || v.y > 1f) continue;
      SpriteRenderer r = g.GetComponent<SpriteRenderer>();
      ParticleSystem ps = g.GetComponent<ParticleSystem>();
      TextMesh mesh = g.GetComponent<TextMesh>();
      if (r != null && r.enabled || ps != null && ps.isPlaying)
        Console.WriteLine(g.name + " " + Num(p.x) + " " + Num(p.y) + (r != null && r.sprite != null ? " (" + r.sprite.name + ")" : ""));
      if (mesh != null) Console.WriteLine(g.name + ": " + mesh.text);
    }
  }

  /// <summary>
  /// `[NAME]` for a button or toggle (` on` when a toggle is on, ` off` when not interactable), `NAME`
  /// for an image with a sprite; then the sprite, a colour other than white, the fill and the pulse
  /// scale or turn where they differ from the plain values.
  /// </summary>
  static string UiLine(GameObject g)
  {
    Selectable s = g.GetComponent<Selectable>();
    Image image = g.GetComponent<Image>();
    if (image != null && !image.enabled) image = null;
    if (s == null && (image == null || image.sprite == null)) return null;
    string line = s != null ? "[" + g.name + "]" : g.name;
    if (s is Toggle t && t.isOn) line += " on";
    if (s != null && !s.interactable) line += " off";
    if (image != null && image.sprite != null) line += " (" + image.sprite.name + ")";
    if (image != null && (image.color.r < 1f || image.color.g < 1f || image.color.b < 1f))
      line += " #" + Hex(image.color.r) + Hex(image.color.g) + Hex(image.color.b);
    if (image != null && image.fillAmount < 1f) line += " " + Mathf.RoundToInt(image.fillAmount * 100f) + "%";
    float scale = g.transform.localScale.x, angle = (g.transform.localRotation.eulerAngles.z + 540f) % 360f - 180f;
    if (Mathf.Abs(scale - 1f) > 0.005f) line += " x" + Num(scale);
    if (Mathf.Abs(angle) > 0.5f) line += " " + Num(angle) + "deg";
    return line;
  }

  /// <summary>True under a Canvas and under no CanvasGroup faded out.</summary>
  static bool OnCanvas(Transform t)
  {
    bool canvas = false;
    for (; t != null; t = t.parent)
    {
      CanvasGroup group = t.GetComponent<CanvasGroup>();
      if (group != null && group.alpha <= 0f) return false;
      canvas |= t.GetComponent<Canvas>() != null;
    }
    return canvas;
  }
}
