using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: starts the scene as the start does, with a new saved-progress file, and runs
/// a player's commands, giving back what they printed.
/// </summary>
public abstract class Play : IDisposable
{
  readonly string m_PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
  readonly TextWriter m_Console = Console.Out;
  readonly CultureInfo m_Culture = CultureInfo.CurrentCulture;
  StringWriter m_Out = new StringWriter();

  protected Play()
  {
    Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", m_PrefsPath);
    Environment.SetEnvironmentVariable("COHORT", null);
    VoodooSauce.RewardedVideoAvailable = true;
    VoodooSauce.Premium = false;
    Pattern.s_SpeedMultiplier = 1f; // a fresh start: a test left in a speed challenge keeps it
    Console.SetOut(m_Out);
  }

  /// <summary>Starts scene 0 (or the one named) in the given cohort; the saved progress set before stays.</summary>
  protected string Start(string _Cohort = null, string _Scene = null)
  {
    Environment.SetEnvironmentVariable("COHORT", _Cohort);
    m_Out.GetStringBuilder().Clear();
    GameHost.Start(_Scene);
    string started = m_Out.ToString();
    return started + Do("wait 0.08"); // six frames with the start's own
  }

  /// <summary>Runs the commands and returns what they printed.</summary>
  protected string Do(params string[] _Commands)
  {
    m_Out.GetStringBuilder().Clear();
    foreach (string command in _Commands)
    {
      GameHost.Run(command);
    }
    return m_Out.ToString();
  }

  public void Dispose()
  {
    Console.SetOut(m_Console);
    CultureInfo.CurrentCulture = m_Culture;
    File.Delete(m_PrefsPath);
  }
}
