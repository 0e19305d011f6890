using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>The start, the daily reward and the skins menu; the daily streak.</summary>
public class MenuTests : Play
{
  [Fact]
  public void StartShowsTheMenuWithTheSavedProgress()
  {
    PlayerPrefs.SetInt("BestScore", 7);
    PlayerPrefs.SetInt("Currency", 3);
    string shown = Start() + Do("wait 1", "show");
    Assert.Contains("ShowBanner", shown);
    Assert.Contains("Title: Protect the bubble", shown);
    Assert.Contains("[Play]", shown);
    Assert.Contains("Coins: 3", shown);
    Assert.Contains("BestScore: 7", shown);
    Assert.Contains("Day: Day 1", shown);
  }

  [Fact]
  public void ClaimPaysTheDayAndHidesThePanel()
  {
    Start();
    string shown = Do("press Claim", "show");
    Assert.Contains("Coins: 5", shown);
    Assert.DoesNotContain("[Claim]", shown);
    Assert.Equal(5, PlayerPrefs.GetInt("Currency"));
  }

  [Theory]
  [InlineData(0, 2, "")]
  [InlineData(1, 2, "Day: Day 4 Reward: +30")]
  [InlineData(3, 4, "Day: Day 1 Reward: +5")]
  [InlineData(1, 6, "Day: Day 1 Reward: +5")]
  public void DailyStreakMovesOnNextDayAndRestartsAfterAGapOrDaySeven(int _DaysAgo, int _Day, string _Panel)
  {
    PlayerPrefs.SetInt("DailyReward", _Day);
    PlayerPrefs.SetString("DailyRewardDate", DateTime.Now.AddDays(-_DaysAgo).ToString(CultureInfo.InvariantCulture));
    CultureInfo.CurrentCulture = new CultureInfo("th-TH"); // the device's region changed since
    Start();
    string[] lines = Do("show").Split('\n', StringSplitOptions.TrimEntries);
    Assert.Equal(_Panel, string.Join(" ", Array.FindAll(lines, l => l.StartsWith("Day:") || l.StartsWith("Reward:"))));
  }

  [Fact]
  public void SkinsMenuListsExplainsUnlocksAndAppliesSkins()
  {
    Start();
    string monsters = Do("wait 1", "press Skins", "press Unlock", "wait 0.5", "show"); // Unlock with no choice throws, and the game goes on
    Assert.Contains("[SkinEntry(Clone)] on (Monster_Default)\n[SkinEntry(Clone)] (Monster_Cat)\nLocked (Lock)", monsters);
    Assert.Contains("Description: Lose 10 rounds", Do("press SkinEntry 2", "wait 0.1", "show"));
    Assert.Matches(@"\nMonster \S+ \S+ \(Monster_Cat\)", Do("press Unlock", "wait 0.1", "show"));
    Assert.Equal("Skin_Monster_Cat", PlayerPrefs.GetString("CurrentDieZoneSkin"));
    Assert.Contains("[SkinEntry(Clone)] (Ball_Red)\nLocked (Lock)", Do("press Circle", "wait 0.1", "show"));
    Assert.Contains("Title: Protect the bubble", Do("press Monster", "wait 0.1", "press Exit", "wait 0.5", "show"));
    Assert.Matches(@"\nPlayer \S+ \S+ \(Ball_Default\)\n(.*\n)*Monster \S+ \S+ \(Monster_Cat\)", Do("press Play", "wait 0.2", "show"));
    Assert.Equal("Skin_Ball_Default", PlayerPrefs.GetString("CurrentCircleSkin"));
  }

  [Fact]
  public void SkinsMenuListsBallsWhenTheSavedBallSkinIsGone()
  {
    PlayerPrefs.SetString("CurrentCircleSkin", "Skin_Ball_Gone");
    Start();
    Assert.Contains("[SkinEntry(Clone)] (Ball_Default)", Do("wait 1", "press Skins", "press Circle", "wait 0.1", "show"));
  }
}
