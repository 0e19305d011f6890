/*
 * Drives rounds through scripted input and checks the text each step returns and the saved
 * PlayerPrefs. Park and bare touches set the ball either held in the middle, where falling blocks
 * hit or stack on it, or moved aside, where the round ends. Line and X read single lines and x
 * coordinates back out of that text, and Spawn drops pattern prefabs straight into a running
 * round. Each test sets prefs, ad flags or a cohort before Start and chains Do calls, so every
 * later step runs from the state the earlier ones left.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// A normal round, its coins, its end, the save-me offer, stacking, bonuses and pattern
/// pieces; the rules of the offer, the best score and the power's end. Held still at 0 -1 the ball
/// knocks the first block (+1) and stacks the falling ones on it; parked at x 2 it knocks one block
/// and the middle one ends the round at about 3.3 s.
/// </summary>
public class RoundTests : Play
{
  /// <summary>
  /// Touch grabs the ball at 0 -1, and the move 0.05 s later leaves it at x 1.67, clear of the
  /// middle; callers add about 3.6 s to reach the round's end, and Take(2) or Skip(2) split off the
  /// menu steps from the drag.
  /// </summary>
  static readonly string[] Park = { "wait 1", "press Play", "touch 0 -1", "wait 0.05", "move 1.67 -1" };

  /// <summary>
  /// Returns the first line beginning with _Start, or null when there is none, since Array.Find
  /// yields the default.
  /// </summary>
  static string Line(string _Shown, string _Start) => Array.Find(_Shown.Split('\n'), l => l.StartsWith(_Start));

  /// <summary>Puts a pattern of Resources/Prefabs/Patterns/Default into the round at _X _Y.</summary>
  static void Spawn(string _Pattern, float _X, float _Y) =>
    UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Patterns/Default/" + _Pattern), new Vector3(_X, _Y), Quaternion.identity);

  /// <summary>
  /// Reads the background's first gradient colour so a test can tell that the colours changed with
  /// the level.
  /// </summary>
  static Color Sky() => UnityEngine.Object.FindObjectOfType<MainCamera>().m_Background.material.GetColor("_FirstColor");

  /// <summary>
  /// Takes the second space-separated word of the line starting with the name and a space, so
  /// "Sweeper 0.42 2.7" gives 0.42; the invariant culture keeps the dot as the decimal point, and a
  /// missing line throws.
  /// </summary>
  static float X(string _Shown, string _Name) => float.Parse(Line(_Shown, _Name + " ").Split(' ')[1], CultureInfo.InvariantCulture);

  [Fact]
  public void RoundShowsTutorialThenRainScoresAHitAndCountsLevels()
  {
    Start("Sounds");
    // 0.3 s after PlayZone, the tutorial shows and no block has fallen yet.
    string first = Do("wait 1", "press PlayZone", "wait 0.3", "show");
    Assert.Contains("TutoText: Protect me!", first);
    Assert.DoesNotContain("Rain", first);
    Assert.DoesNotContain("[Play]", first);
    Assert.Contains("Level: 1", first);
    Color sky = Sky();
    string hit = Do("wait 2.7", "show");
    Assert.Contains("sound: Weak_Hit\nvibrate", hit);
    Assert.Contains("Score: 1", hit);
    Assert.Contains("ScoreEffect(Clone): +1", hit);
    Assert.Contains("\nHit(Clone) ", hit);
    Assert.Contains("Rain 0 0", hit);
    // Another 5.5 s brings the second level, and Sky is read again below to see the colours move.
    Assert.Contains("Level: 2", Do("wait 5.5", "show"));
    Assert.NotEqual(sky, Sky()); // the background colours moved on
  }

  [Fact]
  public void BlockSweptPastASideScores()
  {
    Start("Sounds");
    Do("wait 1", "press Play", "touch 0 -1", "wait 0.05");
    // Twelve sweeps of 0.4 s each swing the held ball from x -2.5 to 2.5, knocking blocks out past
    // the sides.
    string swept = string.Concat(Enumerable.Range(0, 12).Select(i => Do("move -2.5 1", "wait 0.2", "move 2.5 1", "wait 0.2")));
    // The pattern \w+_Hit counts every kind of hit sound, not only the weak one.
    int sides = Regex.Matches(swept, "sound: Object_OutOfScreen").Count, hits = Regex.Matches(swept, "sound: \\w+_Hit").Count;
    Assert.True(sides > 0);
    // The trailing newline keeps "Score: 1" from also matching "Score: 12".
    Assert.Contains("Score: " + (hits + sides) + "\n", Do("show")); // +1 a hit, +1 a side
  }

  [Fact]
  public void CoinTouchedByTheBallIsSaved()
  {
    Start();
    // The fixed seed makes the first coin drop at a known time, and the ball is raised to y 4.5 to
    // meet it.
    UnityEngine.Random.InitState(35); // the first coin drops 0.55 s into the round
    string shown = Do("press Play", "touch 0 -1", "wait 0.05", "move 0 4.5", "wait 3.45", "show");
    Assert.Contains("Coins: 1", shown);
    Assert.Equal(1, PlayerPrefs.GetInt("Currency"));
  }

  [Fact]
  public void DeathEndsTheRoundAndSavesIt()
  {
    // With no rewarded video there is no save-me offer, so the parked ball ends the round at once.
    VoodooSauce.RewardedVideoAvailable = false;
    Start("Sounds");
    string end = Do(Park) + Do("wait 4", "show");
    Assert.Contains("sound: Die", end);
    Assert.Contains("OnGameFinished False 1", end);
    Assert.Contains("ShowInterstitial", end);
    Assert.DoesNotContain("\nBubble ", end);
    Assert.DoesNotContain("[Continue]", end);
    Assert.Contains("Title: Protect", Do("wait 0.5", "release", "press Continue", "wait 0.5", "show"));
    Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("BestScore"), PlayerPrefs.GetInt("DeadCount"), PlayerPrefs.GetInt("ScoreSum") });
    VoodooSauce.Premium = true;
    // After two rounds the ball waits again at 0 -1, and the drag steps of Park then run a second
    // round as premium.
    Assert.Contains("\nPlayer 0 -1 ", Do(Park.Take(2).Append("wait 0.1").Append("show").ToArray())); // let go on the end screen, the ball starts anew
    string premium = Do(Park.Skip(2).ToArray()) + Do("wait 4");
    Assert.Contains("OnGameFinished False 1", premium);
    Assert.DoesNotContain("ShowInterstitial", premium);
  }

  [Fact]
  public void SaveMeFreezesThenContinuesTheRoundOnce()
  {
    Start();
    // With a rewarded video available, the end of the parked round turns into the SaveMe offer.
    string offer = Do(Park) + Do("wait 3.6", "show");
    Assert.Contains("[SaveMe]", offer);
    string later = Do("wait 1", "show");
    // The ring keeps moving while the monster's line stays the same, showing that the rest of the
    // round is frozen.
    Assert.NotEqual(Line(offer, "SaveMeRing"), Line(later, "SaveMeRing"));
    Assert.Equal(Line(offer, "Monster"), Line(later, "Monster"));
    string end = Do("press SaveMe", "wait 3.7", "show");
    Assert.Contains("ShowRewardedVideo", end);
    Assert.Contains("OnGameFinished False 2", end);
    // The second end asks nothing about a video, as the offer comes once a round.
    Assert.DoesNotContain("IsRewardedVideoAvailable", end);
  }

  [Theory]
  [InlineData("press GameOver")]
  [InlineData("wait 5.1")] // the ring fills
  public void DeclinedSaveMeEndsTheRoundAndIsOfferedAgainNextRound(string _Decline)
  {
    Start();
    // Both pressing GameOver and letting the 5 s ring fill decline the offer and end the round.
    Assert.Contains("OnGameFinished False 1", Do(Park) + Do("wait 3.6", _Decline));
    Assert.Contains("[SaveMe]", Do("wait 1.1", "release", "press Continue") + Do(Park) + Do("wait 3.6", "show"));
  }

  [Theory]
  [InlineData(5, 5)]
  [InlineData(0, 1)]
  public void BestScoreOnlyRises(int _Best, int _Saved)
  {
    PlayerPrefs.SetInt("BestScore", _Best);
    VoodooSauce.RewardedVideoAvailable = false;
    Start();
    // One point is scored, so a stored best of 5 stays and a stored 0 rises to 1.
    Assert.Contains("BestScore: " + _Saved, Do(Park) + Do("wait 3.6", "show"));
    Assert.Equal(_Saved, PlayerPrefs.GetInt("BestScore"));
  }

  [Fact]
  public void StackingShowsItsCountAndItsFallPaysThePeak()
  {
    Start();
    // Left still for 14.5 s, the ball holds a growing stack; the highest count shown is parsed.
    string stack = Do("wait 1", "press Play", "wait 14.5", "show");
    int peak = int.Parse(Regex.Match(stack, @"Stacking: Stacking (\d+)!").Groups[1].Value);
    Assert.True(peak >= 10);
    // Moving the ball aside drops the stack, and 0.4 s later it has paid.
    string before = Do("touch 0 -1", "wait 0.05", "move 2.5 -1", "wait 0.1", "show"), paid = Do("wait 0.4", "show");
    Assert.Contains("Bonus: Stacked! +" + peak + "!", paid);
    // Substring(7) strips "Score: " so the peak can be added to the score read before the fall.
    Assert.Equal("Score: " + (int.Parse(Line(before, "Score: ").Substring(7)) + peak), Line(paid, "Score: "));
    Assert.DoesNotContain("Stacking:", paid);
  }

  [Fact]
  public void BonusesAddPointsOrPowerThatBlastsBlocksAndGuardsTheBubble()
  {
    Start();
    Do("wait 1", "press Play");
    // Both bonuses fall onto the still ball, points from y 3 first, power from y 6 after.
    Spawn("BonusPoints", 0, 3);
    Spawn("BonusPower", 0, 6);
    string points = Do("wait 1.2", "show");
    Assert.Contains("Score: 10", points);
    Assert.Contains("Bonus: Bonus +10!", points);
    string power = Do("wait 0.8", "show");
    Assert.Contains("Bonus: Power!", power);
    Assert.Contains("Icon (Power)\nText: 5", power);
    // With power, a block hitting the ball scores +1 (11) and is blasted, and the counter drops
    // from 5 to 4.
    string blast = Do("wait 1", "show");
    Assert.Contains("Score: 11", blast);
    Assert.Contains("Text: 4", blast);
    Assert.DoesNotContain("Block 0 -0.2 ", blast); // the block that hit the ball did not stay on it
    // Parked aside, a block comes to rest on the bubble without ending the round.
    string parked = Do("touch 0 -1", "wait 0.05", "move 1.67 -1", "wait 3", "show");
    Assert.Contains("Block 0 -3.1 ", parked); // on the bubble
    Assert.DoesNotContain("NormalGame", parked);
  }

  [Fact]
  public void PowerEndsAfterItsTimeAndTheBubbleIsDeadlyAgain()
  {
    Start();
    Do("wait 1", "press Play", "touch 0 -1");
    Spawn("BonusPower", 0, 3);
    // After 6.5 s the power is over, and blocks stay on the ball again.
    string ended = Do("wait 6.5", "show");
    Assert.DoesNotContain("Icon (Power)", ended);
    Assert.Contains("Block 0 -0.2 ", ended); // on the ball, not blasted
    // Moving aside now lets blocks reach the bubble, which ends the round.
    Assert.Contains("NormalGame", Do("move 1.67 -1", "wait 1"));
  }

  [Fact]
  public void SweeperTouchedByTheBallStopsSweeping()
  {
    Start();
    Do("wait 1", "press Play");
    Spawn("Sweeper", 0, 2.7f); // sweeps from the left and meets the still ball at about x 0
    string touched = Do("wait 1", "show"), later = Do("wait 0.5", "show");
    Assert.Contains("Score: 1", touched);
    // The sweeper's x does not change after the touch.
    Assert.Equal(X(touched, "Sweeper"), X(later, "Sweeper"));
  }

  [Fact]
  public void PatternPiecesMoveSpawnAndScore()
  {
    Start();
    Do("wait 1", "press Play");
    Spawn("Homing", 1.5f, 4);
    Spawn("Sweeper", 0, 6);
    Spawn("Wheel", 0, 8);
    Spawn("Generator", 0, 4);
    // Three snapshots 0.4 s apart let the missile, sweeper and wheel be compared over time.
    string a = Do("wait 0.4", "show"), b = Do("wait 0.4", "show"), c = Do("wait 0.4", "show");
    Assert.True(X(a, "Missile") > X(b, "Missile") && X(b, "Missile") > 0); // homing to the bubble
    Assert.Contains("Score: 1", c); // the missile hit the ball
    Assert.DoesNotContain("Missile", c);
    Assert.Equal(3, new[] { X(a, "Sweeper"), X(b, "Sweeper"), X(c, "Sweeper") }.Distinct().Count());
    Assert.Contains("Block -1.14 4.33 ", c); // the wheel turned
    Spawn("Balls", 0, 3);
    Spawn("Quads", 0, 3);
    Spawn("Shapes", 0, 3);
    string pieces = Do("wait 0.1", "show");
    Assert.Contains("Ball(Clone)", pieces);
    Assert.Contains("Quad(Clone)", pieces);
    Assert.Contains("Triangle(Clone)", pieces);
    Assert.Contains("Obstacle(Clone)", Do("wait 0.5", "show"));
  }
}
