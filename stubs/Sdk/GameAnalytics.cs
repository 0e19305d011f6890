// Stand-in for the analytics SDK: each progression event prints one line.
using System;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus status, string name) =>
            Console.WriteLine("GameAnalytics: " + status + " " + name);

        public static void NewProgressionEvent(GAProgressionStatus status, string name, int score) =>
            Console.WriteLine("GameAnalytics: " + status + " " + name + " " + score);
    }
}
