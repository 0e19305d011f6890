/*
 * Static helpers that send GameAnalytics progression events named "game": a Start event, and a
 * Complete event that carries the given score.
 */
using UnityEngine;

namespace App 
{
	public class AnalyticsManager
	{
		public static void TrackGameStarted()
		{
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "game");
		}

		public static void TrackGameCompleted(int score)
		{
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "game", score);
		}
	}
}
