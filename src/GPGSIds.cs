/// <summary>
/// Constant identifier strings for Google Play Games achievements and leaderboards, passed as the
/// id argument of achievement calls. On Android the carousel reports collector progress with
/// achievement_collector and achievement_great_collector. Because they are const, their values are
/// compiled into each call site.
/// </summary>
public static class GPGSIds {
	public const string achievement_silver_whale = "YOUR_ACHIEVEMENT_SILVER_WHALE_ID";
	public const string achievement_white_whale = "YOUR_ACHIEVEMENT_WHITE_WHALE_ID";
	public const string achievement_level_4 = "YOUR_ACHIEVEMENT_LEVEL_4_ID";
	public const string leaderboard_high_scores = "YOUR_LEADERBOARD_HIGH_SCORES_ID";
	public const string achievement_platinum_whale = "YOUR_ACHIEVEMENT_PLATINUM_WHALE_ID";
	public const string achievement_level_1 = "YOUR_ACHIEVEMENT_LEVEL_1_ID";
	public const string achievement_level_2 = "YOUR_ACHIEVEMENT_LEVEL_2_ID";
	public const string achievement_bronze_whale = "YOUR_ACHIEVEMENT_BRONZE_WHALE_ID";
	public const string achievement_gold_whale = "YOUR_ACHIEVEMENT_GOLD_WHALE_ID";
	public const string achievement_collector = "YOUR_ACHIEVEMENT_COLLECTOR_ID";
	public const string achievement_great_collector = "YOUR_ACHIEVEMENT_GREAT_COLLECTOR_ID";
	public const string leaderboard_crashes = "YOUR_LEADERBOARD_CRASHES_ID";
	public const string achievement_level_3 = "YOUR_ACHIEVEMENT_LEVEL_3_ID";
}
