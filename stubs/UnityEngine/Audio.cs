// Stand-in for the Unity engine: AudioSource, AudioClip and Handheld; each sound or vibration prints one line.
using System;

namespace UnityEngine
{
  public class AudioClip : Object
  {
    public AudioClip(string name) { this.name = name; }
  }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    public bool loop;
    public void Play()
    {
      if (clip != null && volume > 0) Console.WriteLine("sound: " + clip.name);
    }

    public void Stop() { }

    public void PlayOneShot(AudioClip clip, float volumeScale = 1)
    {
      if (clip != null && volume * volumeScale > 0) Console.WriteLine("sound: " + clip.name);
    }
  }

  public static class Handheld
  {
    public static void Vibrate() => Console.WriteLine("vibrate");
  }
}
