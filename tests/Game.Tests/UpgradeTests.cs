/*
 * Checks the menu's background upgrade: buying spends its cost, raises BackgroundSkinCount and
 * shows the new background with a pop, while the price, the ring, the pulse and the disabled state
 * follow the coins held.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class UpgradeTests : Play
{
  [Fact]
  public void UpgradeBuysTheNextBackgroundWithAPop()
  {
    PlayerPrefs.SetInt("Currency", 30);
    Start();
    string shown = Do("wait 0.5", "press Upgrade", "wait 0.1", "show");
    // 30 coins minus a cost of 25 leaves 5; the next cost is 50, so the ring shows the 90% still
    // missing.
    Assert.Contains("Coins: 5\n", shown);
    Assert.Contains("[Upgrade] off\nUpgradeCount: 50\nUpgradeRing (Ring) 90%\n", shown);
    Assert.Contains("\nForest -2.25 -4.7 (Forest)\n", shown);
    Assert.Contains("\nPop(Clone) -2.25 -4.7\n", shown);
    Assert.Equal(1, PlayerPrefs.GetInt("BackgroundValidated")); // the pop was played for it
  }

  [Theory]
  [InlineData(75, 2, "UpgradeCount: 75\nUpgradeRing (Ring) 0%\n", true)]
  [InlineData(74, 2, "UpgradeCount: 75\nUpgradeRing (Ring) 1%\n", false)]
  [InlineData(999, 4, "[Upgrade] off\nUpgradeRing (Ring)\n", false)]
  public void UpgradeCostGrowsAndTheButtonWaitsForTheCoins(int _Coins, int _Owned, string _Lines, bool _Affordable)
  {
    PlayerPrefs.SetInt("Currency", _Coins);
    PlayerPrefs.SetInt("BackgroundSkinCount", _Owned);
    Start();
    string shown = Do("wait 0.5", "show");
    Assert.Contains(_Lines, shown);
    Assert.Equal(!_Affordable, shown.Contains("[Upgrade] off"));
    Assert.Equal(_Affordable, Regex.IsMatch(shown, @"\[Upgrade\][^\n]* x1")); // it pulses
    Do("press Upgrade");
    Assert.Equal(_Affordable ? 0 : _Coins, PlayerPrefs.GetInt("Currency"));
    Assert.Equal(_Owned + (_Affordable ? 1 : 0), PlayerPrefs.GetInt("BackgroundSkinCount"));
  }
}
