// Stand-in for the ads and analytics SDK: each call prints one line; no ad is shown.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Callbacks run at once inside the receiving call or never: ShowRewardedVideo reports success,
/// ShowBanner passes 0, and the cross-promo and GDPR callbacks are never invoked.
/// </summary>
public static class VoodooSauce
{
    // Only tests set these.
    internal static bool RewardedVideoAvailable = true;
    internal static bool Premium;

    static void Print(string text) => Console.WriteLine("VoodooSauce: " + text);

    public static void ShowBanner(Action<float> onDisplayed)
    {
        Print("ShowBanner");
        onDisplayed?.Invoke(0f);
    }

    public static void ShowCrossPromo(Action onShown, Action onHidden) => Print("ShowCrossPromo");

    public static void HideCrossPromo() => Print("HideCrossPromo");

    public static void OnGameStarted() => Print("OnGameStarted");

    public static void OnGameFinished(bool levelComplete, float score) => Print("OnGameFinished " + levelComplete + " " + score);

    public static void TrackCustomEvent(string name) => Print("TrackCustomEvent " + name);

    public static void TrackCustomEvent(string name, Dictionary<string, object> parameters) =>
        Print("TrackCustomEvent " + name + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)));

    public static bool IsRewardedVideoAvailable()
    {
        Print("IsRewardedVideoAvailable " + RewardedVideoAvailable);
        return RewardedVideoAvailable;
    }

    public static void ShowRewardedVideo(Action<bool> onComplete)
    {
        Print("ShowRewardedVideo");
        onComplete?.Invoke(true);
    }

    public static void ShowInterstitial(Action onComplete)
    {
        Print("ShowInterstitial");
        onComplete?.Invoke();
    }

    public static bool IsPremium()
    {
        Print("IsPremium " + Premium);
        return Premium;
    }

    public static string GetPlayerCohort()
    {
        string cohort = Environment.GetEnvironmentVariable("COHORT") ?? "";
        Print("GetPlayerCohort " + cohort);
        return cohort;
    }

    public static void ShowGDPRSettings(Action onClosed) => Print("ShowGDPRSettings");
}
