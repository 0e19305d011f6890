/*
 * Shared tuning numbers and string names used across the game. Every member except c_RewardDays is
 * const, so its value is fixed at compile time wherever it is read.
 */
using UnityEngine;

public class Constants
{
	/// <summary>
	/// Unlike the consts, this is a static array field; its elements are in ascending order: 5, 10,
	/// 15, 30, 50, 75, 100.
	/// </summary>
	public static int[] c_RewardDays = new int[]{ 5, 10, 15, 30, 50, 75, 100 };

	public const float c_GarbageSafeOffset = 5f;

	public const float c_BaseSpeed = 4f;

	public const float c_MaxSpeed = 8f;

	public const float c_MinGenRateFactor = 0.4f;

	public const float c_GenerationRate = 2f;

	public const int c_ScoreToReachMaxGenRate = 500;

	/// <summary>
	/// The int literal 5 is implicitly converted to 5f.
	/// </summary>
	public const float c_GenerationOffset = 5;

	public const float c_XDestructOffset = 2f;

	public const float c_YDestructOffset = 10f;

	public const int c_MinStackCount = 10;

	public const int c_TargetScoreSum = 500;

	public const float c_ScoreSumIncFactor = 0.2f;

	/// <summary>
	/// c_MinCurrencyTime (0.5) stays below c_MaxCurrencyTime (5).
	/// </summary>
	public const float c_MinCurrencyTime = 0.5f;

	public const float c_MaxCurrencyTime = 5f;

	public const int c_TargetCurrency = 25;

	public const float c_CurrencyFactor = 1f;

	/// <summary>
	/// The strings from here down are names, so changing one makes any code that uses it look up a
	/// different entry.
	/// </summary>
	public const string c_DailyRewardSave = "DailyReward";

	public const string c_DailyRewardDateSave = "DailyRewardDate";

	public const string c_SpecialPath = "Data/Special/";

	public const string c_NoAdsBundleID = "com.voodoo.keeper.noads";

	public const string c_BestScoreSave = "BestScore";

	public const string c_CurrentCircleSkinSave = "CurrentCircleSkin";

	public const string c_CurrentDieZoneSkinSave = "CurrentDieZoneSkin";

	public const string c_ChallengeCountSave = "ChallengeCount";

	public const string c_DeadCountSave = "DeadCount";

	public const string c_VibrationsEnabledSave = "VibrationsEnabled";

	public const string c_SoundsEnabledSave = "SoundsEnabled";

	public const string c_TutoTriggerSave = "TutoTriggered";

	public const string c_ScoreSumSave = "ScoreSum";

	public const string c_ScoreSumTargetSave = "ScoreSumTarget";

	public const string c_BackgroundValidatedSave = "BackgroundValidated";

	public const string c_BackgroundSkinCountSave = "BackgroundSkinCount";

	public const string c_CurrencySave = "Currency";
}
