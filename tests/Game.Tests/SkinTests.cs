using UnityEngine;
using Xunit;

public class SkinTests : Playing
{
  [Fact]
  public void AchievementShowsOnceThoughItStaysDone()
  {
    Start();
    Do("wait 1", "press Play"); // the ball held still: the blocks stack on it
    Assert.Contains("Bonus: 10 blocks stacked!", Until("blocks stacked!", 80, "wait 0.25", "show"));
    Assert.Equal(1, PlayerPrefs.GetInt("Ach_Stack"));
    string after = Do("wait 1.5", "show", "wait 1", "show");
    Assert.Contains("Stacking: Stacking 1", after);
    Assert.DoesNotContain("blocks stacked!", after);
  }

  [Theory]
  [InlineData(false, "Ach_ChallengeCount")]
  [InlineData(false, "Ach_Boss")]
  [InlineData(true, "Ach_ChallengeCount", "Ach_Boss")]
  public void SkinUnlocksOnlyWithAllItsAchievements(bool _Unlocks, params string[] _Done)
  {
    foreach (string key in _Done) PlayerPrefs.SetInt(key, 1);
    VoodooSauce.RewardedVideoAvailable = false;
    Start();
    string shown = Do("wait 0.5", "press Play") + LoseARound();
    Assert.Equal(_Unlocks, shown.Contains("RewardImage (Monster_Ghost)"));
    Assert.Equal(_Unlocks, PlayerPrefs.HasKey("Skin_Monster_Ghost"));
  }
}
