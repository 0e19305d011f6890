// Stand-in for the Unity engine: ParticleSystem and the modules the game sets (no particles are drawn).
namespace UnityEngine
{
  public class ParticleSystem : Component
  {
    MinMaxCurve m_StartSize = new MinMaxCurve(1);
    Vector3 m_ShapeRotation;
    MinMaxCurve m_ForceX, m_ForceY;

    bool m_Playing;
    float m_PlayedAt;
    public bool playOnAwake = true, loop = true;
    public float duration = 5;

    // Plays from its creation (and each activation) unless set not to; a non-looping one stops after its duration.
    void OnEnable() { if (playOnAwake) Play(); }
    /// <summary>
    /// Unity counts a non-looping system as playing until its last particles have died, which can
    /// be later than its duration. Here it stops counting as playing as soon as the duration has
    /// passed.
    /// </summary>
    public bool isPlaying => m_Playing && (loop || Time.time - m_PlayedAt < duration);
    public void Play() { m_Playing = true; m_PlayedAt = Time.time; }
    public void Stop() => m_Playing = false;

    public MainModule main => new MainModule { m_System = this };
    public ShapeModule shape => new ShapeModule { m_System = this };
    public ForceOverLifetimeModule forceOverLifetime => new ForceOverLifetimeModule { m_System = this };

    public struct MinMaxCurve
    {
      public float constant;
      public float curveMultiplier;
      public MinMaxCurve(float constant) { this.constant = constant; curveMultiplier = 1; }
      public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    public struct MainModule
    {
      internal ParticleSystem m_System;
      public MinMaxCurve startSize { get => m_System.m_StartSize; set => m_System.m_StartSize = value; }
    }

    public struct ShapeModule
    {
      internal ParticleSystem m_System;
      public Vector3 rotation { get => m_System.m_ShapeRotation; set => m_System.m_ShapeRotation = value; }
    }

    public struct ForceOverLifetimeModule
    {
      internal ParticleSystem m_System;
      public MinMaxCurve x { get => m_System.m_ForceX; set => m_System.m_ForceX = value; }
      public MinMaxCurve y { get => m_System.m_ForceY; set => m_System.m_ForceY = value; }
    }
  }
}
