/*
 * Checks that the Monster_Ghost skin is shown and saved at a round's end only when every
 * achievement it needs is set; Ach_Boss alone is not enough.
 */
using UnityEngine;
using Xunit;

public class SkinTests : Playing
{
  [Theory]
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
