/*
 * Holds the string and float constants shared across the game. These are preference keys read
 * through CustomPlayerPrefs, store product identifiers, store links, per-platform leaderboard and
 * achievement IDs, and ad network identifiers. The values are compile-time constants, so any
 * change takes effect only after a rebuild.
 */
using UnityEngine;

public class Constants
{
	// Common
	public const string FIRST_PLAY = "FIRST_PLAY";
	/// <summary>
	/// Preference keys: each string is the key under which a value is saved, so renaming a value
	/// orphans data that was already stored.
	/// </summary>
	public const string LEVEL = "LEVEL";
	public const string MONEY = "MONEY";
	/// <summary>
	/// Unlike the keys around them, these three are float values and not key strings.
	/// </summary>
	public const float MONEY_TOP_POS = 1.50f;
	public const float MONEY_MIDDLE_POS = -2.18f;
	public const float MONEY_BOTTOM_POS = -4f;
	/// <summary>
	/// OlasScript reads the string stored under this key and compares it with NEW_GAME_PLAY using
	/// Equals, so the stored text must match exactly, including case.
	/// </summary>
	public const string NEW_GAME = "NEW_GAME";
	public const string NEW_GAME_STOP = "NEW_GAME_STOP";
	public const string NEW_GAME_PLAY = "NEW_GAME_PLAY";
	public const string NEW_GAME_CONTINUE = "NEW_GAME_CONTINUE";
	public const string NEW_GAME_RELOAD = "NEW_GAME_RELOAD";
	public const string NEW_WHALE_BUTTON = "NEW_WHALE_BUTTON";
	/// <summary>
	/// ScoresScripts reads this key as an int at start. A stored 0 turns off its new-record banner.
	/// </summary>
	public const string MAX_SCORE = "MAX_SCORE";
	public const string MAX_CRASHES = "MAX_CRASHES";
	public const string RATE = "RATE";
	public const string REMOVE_ADS = "REMOVE_ADS";
	public const string SHOW_ADS = "SHOW_ADS";
	public const string SHOW_VIDEO_ADS = "SHOW_VIDEO_ADS";	
	public const string PLAYER_SOUND = "PLAYER_SOUND";
	public const string SOUND_ON = "SOUND_ON";
	public const string SOUND_OFF = "SOUND_OFF";
	public const string GIFT_YEAR = "GIFT_YEAR";
	public const string GIFT_MONTH = "GIFT_MONTH";
	public const string GIFT_DAY = "GIFT_DAY";
	public const string GIFT_HOUR = "GIFT_HOUR";
	public const string GIFT_MINUTES = "GIFT_MINUTES";
	public const string WHALE_SELECTED = "WHALE_SELECTED";
	public const string WHALE_RANDOM = "WHALE_RANDOM";
	public const string WHALES = "WHALES";
	public const string MULTIPLIER = "MULTIPLIER";
	/// <summary>
	/// OlasScript reads this key as an int and shows its logo only when the value is exactly 1.
	/// </summary>
	public const string TUTORIAL = "TUTORIAL";
	
	/// <summary>
	/// The itms-apps and market schemes open the platform's store app directly. The http and https
	/// links below open the same pages in a browser.
	/// </summary>
	public const string IOS_GAME_MARKET_URL = "itms-apps://itunes.apple.com/app/idYOUR_IOS_APP_ID";
	public const string ANDROID_GAME_MARKET_URL = "market://details?id=com.lanmedex.SpeedyWhales";

	public const string IOS_GAME_URL = "http://itunes.apple.com/app/idYOUR_IOS_APP_ID";
	public const string ANDROID_GAME_URL = "https://play.google.com/store/apps/details?id=com.lanmedex.SpeedyWhales";	
	
	// Store
	public const string STORE_REMOVE_ADS = "remove_ads";
	/// <summary>
	/// Store product identifiers. They are separate from the REMOVE_ADS preference key above, which
	/// differs only in case and purpose.
	/// </summary>
	public const string STORE_BRONZE_MONEY_PACK = "bronze_money_pack";
	public const string STORE_SILVER_MONEY_PACK = "silver_money_pack";
	public const string STORE_GOLD_MONEY_PACK = "gold_money_pack";
	
	// iOS
	public const string IOS_LEADERBOARD_HIGH_SCORES = "high_scores";
	/// <summary>
	/// AppleStoreUtil sends the high score to the leaderboard ID above and the crash count to this
	/// one.
	/// </summary>
	public const string IOS_LEADERBOARD_CRASHES = "crashes";
	/// <summary>
	/// Achievement IDs, passed as the achievementId argument of SetAchievements.
	/// </summary>
	public const string IOS_ACHIEVEMENT_WHITE = "white";
	public const string IOS_ACHIEVEMENT_BRONZE = "bronze";
	public const string IOS_ACHIEVEMENT_SILVER = "silver";
	public const string IOS_ACHIEVEMENT_GOLD = "gold";
	public const string IOS_ACHIEVEMENT_PLATINUM = "platinum";
	public const string IOS_ACHIEVEMENT_COLLECTOR = "collector";
	public const string IOS_ACHIEVEMENT_GREAT_COLLECTOR = "great_collector";
	public const string IOS_ACHIEVEMENT_LEVEL_1 = "level_1";
	public const string IOS_ACHIEVEMENT_LEVEL_2 = "level_2";
	public const string IOS_ACHIEVEMENT_LEVEL_3 = "level_3";
	public const string IOS_ACHIEVEMENT_LEVEL_4 = "level_4";
	
	// Android
	public const string ANDROID_LEADERBOARD_HIGH_SCORES = "YOUR_LEADERBOARD_HIGH_SCORES_ID";
	/// <summary>
	/// GooglePlayServicesUtil reports the high score and crash count to these two IDs;
	/// ShowLeaderboard(string) takes either of them.
	/// </summary>
	public const string ANDROID_LEADERBOARD_CRASHES = "YOUR_LEADERBOARD_CRASHES_ID";
	public const string ANDROID_ACHIEVEMENT_WHITE = "YOUR_ACHIEVEMENT_WHITE_ID";
	public const string ANDROID_ACHIEVEMENT_BRONZE = "YOUR_ACHIEVEMENT_BRONZE_ID";
	public const string ANDROID_ACHIEVEMENT_SILVER = "YOUR_ACHIEVEMENT_SILVER_ID";
	public const string ANDROID_ACHIEVEMENT_GOLD = "YOUR_ACHIEVEMENT_GOLD_ID";
	public const string ANDROID_ACHIEVEMENT_PLATINUM = "YOUR_ACHIEVEMENT_PLATINUM_ID";
	public const string ANDROID_ACHIEVEMENT_COLLECTOR = "YOUR_ACHIEVEMENT_COLLECTOR_ID";
	public const string ANDROID_ACHIEVEMENT_GREAT_COLLECTOR = "YOUR_ACHIEVEMENT_GREAT_COLLECTOR_ID";
	public const string ANDROID_ACHIEVEMENT_LEVEL_1 = "YOUR_ACHIEVEMENT_LEVEL_1_ID";
	public const string ANDROID_ACHIEVEMENT_LEVEL_2 = "YOUR_ACHIEVEMENT_LEVEL_2_ID";
	public const string ANDROID_ACHIEVEMENT_LEVEL_3 = "YOUR_ACHIEVEMENT_LEVEL_3_ID";
	public const string ANDROID_ACHIEVEMENT_LEVEL_4 = "YOUR_ACHIEVEMENT_LEVEL_4_ID";
	
	// Ads
	public const string IOS_ADMOB = "YOUR_IOS_ADMOB_AD_UNIT_ID";
	public const string ANDROID_ADMOB = "YOUR_ANDROID_ADMOB_AD_UNIT_ID";
	public const string IOS_VUNGLE = "YOUR_IOS_VUNGLE_APP_ID";
	public const string ANDROID_VUNGLE = "YOUR_ANDROID_VUNGLE_APP_ID";
	
	// Batch
	public const string BATCH_UNLOCK = "BATCH_UNLOCK";
	
	public const string BATCH_GOLD = "GOLD";
	
	public const string BATCH_NO_ADS = "NO_ADS";

}
