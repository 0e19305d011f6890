using UnityEngine;
using Xunit;

/// <summary>Achievements, checked during a round and at its end, and the skins they unlock.</summary>
public class ProgressTests : Playing
{
  [Fact]
  public void AchievementsAreCheckedAtARoundsEndAndDuringIt()
  {
    PlayerPrefs.SetInt("DeadCount", 9);
    PlayerPrefs.SetInt("Skin_Monster_Cat", 1); // no skin reward in the way
    VoodooSauce.RewardedVideoAvailable = false;
    Start();
    string end = Do("wait 1", "press Play") + LoseARound();
    Assert.Equal(1, PlayerPrefs.GetInt("Ach_DeadCount"));
    Do("wait 1.1", "press Continue", "wait 1", "press Play", "release"); // let go: held still, ten blocks stack on the ball
    Assert.Contains("Bonus: 10 blocks stacked!", Until("blocks stacked!", 80, "wait 0.25", "show"));
    Assert.Equal(1, PlayerPrefs.GetInt("Ach_Stack"));
    Assert.DoesNotContain("blocks stacked!", Do("wait 1.5", "show", "wait 1", "show")); // once, though it stays done
    Assert.Contains("Bonus: 10 rounds lost!", end);
  }

  [Fact]
  public void SkinRewardsShowOneAtATimeWhileTimeStands()
  {
    PlayerPrefs.SetInt("Ach_Point", 1);
    PlayerPrefs.SetInt("Ach_DeadCount", 1);
    VoodooSauce.RewardedVideoAvailable = false;
    Start();
    string first = Do("wait 1", "press Play") + LoseARound() + Do("wait 1", "show");
    Assert.Contains("RewardText: New skin!\nRewardImage (Ball_Red)\n[Next]", first);
    Assert.DoesNotContain("[Continue]", first); // due 1 s after the end, but time stands
    Assert.Contains("RewardImage (Monster_Cat)", Do("press Next", "show"));
    string closed = Do("press Next", "wait 1.1", "show");
    Assert.DoesNotContain("RewardText", closed);
    Assert.Contains("[Continue]", closed);
    Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Skin_Ball_Red"), PlayerPrefs.GetInt("Skin_Monster_Cat") });
  }
}
