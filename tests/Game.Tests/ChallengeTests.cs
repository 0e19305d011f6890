using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests : Playing
{
  static readonly string[] s_PlayFirst = { "wait 0.5", "press Challenges", "wait 0.5", "press ChallengeEntry 1", "press Play" };

  /// <summary>Plays the first easy challenge (20 points) by sweeping the ball high until it is passed.</summary>
  string PassTheFirst()
  {
    Do(s_PlayFirst.Concat(new[] { "touch 0 -1", "wait 0.05" }).ToArray());
    return Until("ChallengeSuccess", 300, Sweep(4)) + Do("release", "show");
  }

  [Fact]
  public void MenuListsTheChallengesShowsTheChosenOneAndPlaysIt()
  {
    PlayerPrefs.SetInt("Challenge_Easy_1", 1);
    Start();
    Assert.Contains("(ChallengeEntry) #4CCC4C\nText: 1\n[ChallengeEntry(Clone)] (ChallengeEntry)\nText: 2\n"
      + "[ChallengeEntry(Clone)] (ChallengeEntry)\nText: 3\n", Do("wait 0.5", "press Challenges", "wait 0.5", "show"));
    string hard = Do("press Hard", "wait 0.1", "press ChallengeEntry 2", "show");
    Assert.Contains("ChallengeText: Defeat the daemon\n[Play]\n", hard);
    Assert.DoesNotContain("#4CCC4C", hard);
    Assert.Contains("Title: Protect the bubble", Do("press Exit", "wait 0.5", "show"));
    string round = Do(s_PlayFirst.Append("wait 0.1").Append("show").ToArray());
    Assert.Contains("VoodooSauce: OnGameStarted", round);
    Assert.DoesNotContain("[Exit]", round);
  }

  [Fact]
  public void ChallengeRoundsEndWithSuccessOrFailureAndTheirSound()
  {
    Start("Sounds");
    string won = PassTheFirst();
    Assert.Contains("sound: SuccessChallenge", won);
    Assert.Contains("ChallengeResult: Challenge passed!\n[Continue]", won);
    Assert.Matches(@"GameAnalytics: Complete game \d+", won);
    Assert.Equal(1, PlayerPrefs.GetInt("Challenge_Easy_1"));
    Assert.Equal(1, PlayerPrefs.GetInt("ChallengeCount"));
    Assert.Contains("(ChallengeEntry) #4CCC4C\nText: 1\n", Do("press Continue", "wait 0.1", "show"));

    VoodooSauce.RewardedVideoAvailable = false;
    Assert.Contains("Score: 19\n", Do("press ChallengeEntry 2", "press Play", "wait 1", "show")); // the time left
    string lost = LoseARound("ChallengeFailure");
    Assert.Contains("sound: FailedChallenge", lost);
    Assert.Contains("ChallengeResult: Challenge failed!\n[Continue]", lost);
    Assert.False(PlayerPrefs.HasKey("Challenge_Easy_2"));
  }

  [Fact]
  public void ChallengePassedAgainIsNotCountedAgain()
  {
    PlayerPrefs.SetInt("Challenge_Easy_1", 1);
    PlayerPrefs.SetInt("ChallengeCount", 1);
    Start();
    Assert.Contains("Challenge passed!", PassTheFirst());
    Assert.Equal(1, PlayerPrefs.GetInt("ChallengeCount"));
  }

  [Fact]
  public void ChallengeThatHidesItsScoreLeavesTheBestScore()
  {
    VoodooSauce.RewardedVideoAvailable = false;
    Start();
    Do("wait 0.5", "press Challenges", "wait 0.5", "press ChallengeEntry 2", "press Play", "touch 0 -1", "wait 3"); // the first block scores
    Assert.Contains("ChallengeFailure", LoseARound("ChallengeFailure"));
    Assert.False(PlayerPrefs.HasKey("BestScore"));
  }

  [Fact]
  public void StackChallengeEndsAtItsStackAndPaysNoStackAfter()
  {
    Start();
    Do("wait 0.5", "press Challenges", "wait 0.5", "press ChallengeEntry 3", "press Play"); // the ball held still, blocks stack on it
    Assert.Contains("Challenge passed!", Until("ChallengeSuccess", 40, "wait 0.5") + Do("show"));
    Assert.Equal(1, PlayerPrefs.GetInt("Challenge_Easy_3"));
    string later = Do("wait 2", "show"); // the stacked blocks fall after the end
    Assert.DoesNotContain("Stacked!", later);
    Assert.Contains("Score: 1\n", later);
  }

  [Fact]
  public void BossLosesLifeToTheBulletsTheBallSendsBack()
  {
    Start();
    Do("wait 0.5", "press Challenges", "wait 0.5", "press Hard", "wait 0.1", "press ChallengeEntry 2", "press Play");
    Assert.Contains("LifeBar (Bar) 80%", Do("touch 0 -1", "wait 0.05", "move 0 1", "wait 6", "show")); // the ball held in the bullets' way
  }
}
