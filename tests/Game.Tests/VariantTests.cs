/*
 * Checks what settings and cohorts change: vibration and sound toggles, purchases left unpaid,
 * sound in cohort only and in focus, the menu layout and cross-promo motion per cohort, and which
 * patterns a round may spawn at a given score.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class VariantTests : Playing
{
  [Fact]
  public void SettingsSwitchVibrationAndSoundsAndKeepTheAdsUnpaid()
  {
    Start("Sounds");
    Assert.Contains("[Vibration] (VibrationOn)\n[Sounds] (SoundsOn)\n[NoAds]\n[Restore]\n[Privacy]\n", Do("wait 0.5", "press Settings", "show"));
    // Turning vibration off gives no feedback, while turning it back on vibrates and saves the
    // flag as 1 again.
    Assert.DoesNotContain("vibrate", Do("press Vibration"));
    Assert.Equal(0, PlayerPrefs.GetInt("VibrationsEnabled"));
    Assert.Contains("vibrate", Do("press Vibration"));
    Assert.Contains("[Sounds] (SoundsOff)", Do("press Sounds", "show"));
    // With sounds off, moving through the Challenges menu plays nothing, and turning them on
    // restarts the music.
    Assert.DoesNotContain("sound:", Do("press Challenges", "wait 0.5", "press Exit", "wait 0.5"));
    Assert.Contains("sound: Music", Do("press Settings", "press Sounds"));
    string noAds = Do("press NoAds", "show");
    // (?m) lets ^ and $ match at each line, so a purchase line must end with "unpaid".
    Assert.Matches(@"(?m)^Purchase \S+: unpaid$", noAds);
    Assert.DoesNotContain("[Restore]", noAds);
    Assert.Contains("[NoAds]", Do("press Settings", "show"));
    Assert.Contains("Restore: unpaid", Do("press Restore"));
    Assert.Contains("VoodooSauce: ShowGDPRSettings", Do("press Settings", "press Privacy"));
    Assert.DoesNotContain("[Vibration]", Do("press Settings", "show"));
    // Vibration, on since the second press, is turned off again, so the first hit plays its sound
    // without vibrating.
    string hit = Do("press Settings", "press Vibration", "press Settings", "press PlayZone", "wait 3"); // the first block knocks the ball
    Assert.Contains("sound: Weak_Hit", hit);
    Assert.DoesNotContain("vibrate", hit);
  }

  [Theory]
  [InlineData("Sounds", true)]
  [InlineData(null, false)]
  public void SoundsPlayInTheirCohortOnlyAndNotOutOfFocus(string _Cohort, bool _Sounds)
  {
    // The cohort decides whether the start plays music; with sounds on, out of focus stays silent
    // until focus returns.
    Assert.Equal(_Sounds, Start(_Cohort).Contains("sound: Music"));
    Assert.Equal(_Sounds, Do("press Settings").Contains("sound: UI_Click"));
    Assert.DoesNotContain("sound:", Do("focus off", "press Settings"));
    Assert.Equal(_Sounds, Do("focus on", "press Settings").Contains("sound: UI_Click"));
  }

  [Theory]
  [InlineData(null, "ControlLayout: Drag the ball", "CrossPromo (CrossPromo) 10deg")]
  [InlineData("ScreenLayout_1", "Layout_1: Drag the ball to save the creature", "CrossPromo (CrossPromo) 10deg")]
  [InlineData("ScreenLayout_2", "Layout_2: Keep the blocks off the bubble", "CrossPromo (CrossPromo) 10deg")]
  [InlineData("CrossPromo_Bounce_FromRight", "ControlLayout: Drag the ball", "CrossPromo (CrossPromo) x1.06 -10deg")]
  [InlineData("CrossPromo_Rotate_FromZero", "ControlLayout: Drag the ball", "CrossPromo (CrossPromo) 1.67deg")]
  public void CohortChoosesTheMenuLayoutAndTheCrossPromoMotion(string _Cohort, string _Layout, string _Promo)
  {
    Start(_Cohort);
    string[] lines = Do("wait 0.2", "show").Split('\n');
    // Assert.Single fails unless exactly one line mentions a layout, and returns that line.
    Assert.Equal(_Layout, Assert.Single(lines, l => l.Contains("Layout")));
    Assert.Contains(_Promo, lines);
  }

  /// <summary>
  /// With no score (the ball parked aside, one continue) only the patterns free of a score come: no
  /// balls, quads, sweepers, shapes, homing fire, generators or bonuses; the cohort's Pyramid
  /// (its lowest row from x -1.6 by 0.8) comes too, drawn with the plain blocks.
  /// </summary>
  [Theory]
  [InlineData(null, false)]
  [InlineData("Pattern_B", true)]
  public void AtNoScoreOnlyFreePatternsComeAndTheCohortsOwn(string _Cohort, bool _Pyramid)
  {
    Start(_Cohort);
    // Losing, taking SaveMe and losing again collects two rounds' output without a point.
    string shown = Do("wait 0.5", "press Play") + LoseARound() + Do("press SaveMe") + LoseARound();
    // "BonusPo" covers both BonusPoints and BonusPower.
    Assert.DoesNotMatch(@"\n(Ball\(Clone\)|Quad\(Clone\)|Triangle\(Clone\)|Sweeper|Missile|Generator|BonusPo)", shown);
    // The backreference \1 requires the second block on the same y as the first, 0.8 to its right.
    Assert.Equal(_Pyramid, Regex.IsMatch(shown, @"\nBlock -1\.6 (\S+) \(Square\)\nBlock -0\.8 \1 "));
  }

  /// <summary>Pieces of the patterns that ask for a score (Balls 5, Quads 10, ...) show only once it is there.</summary>
  [Fact]
  public void PatternsComeOnlyFromTheScoreTheyAsk()
  {
    var gates = new Dictionary<string, int> { ["Ball(Clone)"] = 5, ["Quad(Clone)"] = 10, ["Sweeper"] = 15,
      ["Triangle(Clone)"] = 20, ["Missile"] = 30, ["Generator"] = 40 };
    // Each piece kind is checked only the first time it appears, when seen.Add returns true.
    var seen = new HashSet<string>();
    int score = 0;
    Start();
    Do("wait 0.5", "press Play", "touch 0 -1", "wait 0.05");
    for (int i = 0; i < 180; i++)
    {
      foreach (string line in Do(Sweep(2).Append("show").ToArray()).Split('\n'))
      {
        string name = line.Split(' ')[0];
        // Lines are read in order, so a piece is compared with the last score shown before it.
        if (line.StartsWith("Score: ")) score = int.Parse(line.Substring(7));
        if (gates.ContainsKey(name) && seen.Add(name)) Assert.True(score >= gates[name], name + " at score " + score);
      }
    }
    // At least the first gate, the ball pieces at score 5, must be reached over the 180 sweeps.
    Assert.Contains("Ball(Clone)", seen);
  }
}
