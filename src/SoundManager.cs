/*
 * Loads every AudioClip under Resources/Sounds into a dictionary keyed by clip name, and plays
 * clips by that name through one of two sources: one at its set pitch, one whose pitch is given
 * per call. Playback, including starting m_Source's own clip, happens only when the reported
 * player cohort equals the string in c_SoundPath and the saved sound setting is on. Unknown names
 * are skipped. Losing application focus mutes both sources, and regaining it sets both back to
 * full volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : SingletonMB<SoundManager>
{
    private const string c_SoundPath = "Sounds";

    public AudioSource m_Source;
    public AudioSource m_PitchedSource;

    private Dictionary<string, AudioClip> m_Clips;
    private SaveManager m_SaveManager;

    private void Awake()
    {
        m_Clips = new Dictionary<string, AudioClip>();
        AudioClip[] _Clips = Resources.LoadAll<AudioClip>(c_SoundPath);

        for (int _Index = 0; _Index < _Clips.Length; ++_Index)
        {
            // Add throws ArgumentException on a duplicate clip name, ending Awake before later
            // clips load and before m_SaveManager is set.
            m_Clips.Add(_Clips[_Index].name, _Clips[_Index]);
        }

        m_SaveManager = SingletonMB<SaveManager>.Instance;
    }

    private void Start()
    {
        if (VoodooSauce.GetPlayerCohort() != c_SoundPath)
            return;

        if (!m_SaveManager.AreSoundsEnabled())
        {
            return;
        }

        m_Source.Play();
    }

    private void OnApplicationFocus(bool _HasFocus)
    {
        // Sets volume rather than pausing, so on refocus the volume is 1 whatever it was before.
        m_Source.volume = _HasFocus ? 1f : 0f;
        m_PitchedSource.volume = _HasFocus ? 1f : 0f;
    }

    /// <summary>
    /// Starts or stops m_Source's own clip and saves the choice. One-shots read the saved value on
    /// each call.
    /// </summary>
    public void EnableSounds(bool _Enable)
    {
        if (_Enable)
        {
            m_Source.Play();
        }
        else
        {
            m_Source.Stop();
        }

        m_SaveManager.EnableSounds(_Enable);
    }

    /// <summary>
    /// The checks run on every call, so a sound toggle or cohort change takes effect on the next
    /// play.
    /// </summary>
    private bool CanPlaySound(string _Id, AudioSource _Source)
    {
        if (VoodooSauce.GetPlayerCohort() != c_SoundPath)
            return false;

        if (!m_SaveManager.AreSoundsEnabled())
        {
            return false;
        }

        if (!m_Clips.ContainsKey(_Id))
        {
            return false;
        }

        return true;
    }

    public void PlayOneShot(string _Id, float _Volume = 1f)
    {
        if (!CanPlaySound(_Id, m_Source))
        {
            return;
        }

        m_Source.PlayOneShot(m_Clips[_Id], _Volume);
    }

    /// <summary>
    /// A call with a single float, as in Player, binds to the volume overload above; two floats
    /// select this one. The pitch stays on m_PitchedSource for later calls.
    /// </summary>
    public void PlayOneShot(string _Id, float _Pitch, float _Volume = 1f)
    {
        if (!CanPlaySound(_Id, m_PitchedSource))
        {
            return;
        }

        m_PitchedSource.pitch = _Pitch;
        m_PitchedSource.PlayOneShot(m_Clips[_Id], _Volume);
    }
}
