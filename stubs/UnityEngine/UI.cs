// Stand-in for the Unity engine: the UI (Canvas, CanvasGroup, UnityEngine.UI widgets) and UnityEngine.Events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
  public class Canvas : Behaviour { }

  public class CanvasGroup : Behaviour
  {
    public float alpha = 1;
    public bool interactable = true;
  }
}

namespace UnityEngine.Events
{
  public delegate void UnityAction();
  public delegate void UnityAction<T0>(T0 arg0);

  public class UnityEventBase<TAction> where TAction : System.Delegate
  {
    internal List<TAction> m_Listeners = new List<TAction>();
    public void AddListener(TAction call) => m_Listeners.Add(call);
  }

  public class UnityEvent : UnityEventBase<UnityAction>
  {
    public void Invoke() { foreach (UnityAction a in m_Listeners.ToArray()) a(); }
  }

  public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
  {
    public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in m_Listeners.ToArray()) a(arg0); }
  }
}

namespace UnityEngine.UI
{
  public class Graphic : MonoBehaviour
  {
    public Color color = Color.white;
  }

  public class Text : Graphic
  {
    public string text = "";
  }

  public class Image : Graphic
  {
    float m_FillAmount = 1;
    public Sprite sprite;
    public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
  }

  public class Selectable : MonoBehaviour
  {
    public bool interactable = true;
  }

  public class Button : Selectable
  {
    public UnityEvent onClick = new UnityEvent();
  }

  public class Toggle : Selectable
  {
    bool m_IsOn;
    ToggleGroup m_Group;
    public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

    public ToggleGroup group
    {
      get => m_Group;
      set
      {
        m_Group?.m_Toggles.Remove(this);
        m_Group = value;
        if (m_Group != null && isActiveAndEnabled) m_Group.m_Toggles.Add(this);
      }
    }

    // A change fires onValueChanged; turning one on in a group first turns the group's others off.
    public bool isOn
    {
      get => m_IsOn;
      set
      {
        if (value == m_IsOn) return;
        m_IsOn = value;
        if (value && m_Group != null && isActiveAndEnabled)
          foreach (Toggle t in m_Group.m_Toggles.ToArray())
            if (t != this) t.isOn = false;
        onValueChanged.Invoke(value);
      }
    }

    void OnEnable() { if (m_Group != null && !m_Group.m_Toggles.Contains(this)) m_Group.m_Toggles.Add(this); }
    void OnDisable() => m_Group?.m_Toggles.Remove(this);
  }

  public class ToggleGroup : MonoBehaviour
  {
    internal List<Toggle> m_Toggles = new List<Toggle>();
  }

  public class ScrollRect : MonoBehaviour
  {
    public RectTransform content;
  }
}
