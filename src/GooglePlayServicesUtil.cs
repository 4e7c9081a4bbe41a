/*
 * Follows the same Social API flow as the Game Center wrapper but uses the Android leaderboard
 * IDs. It signs in, reports a score and then a crash count, reports achievement progress, and
 * opens the leaderboard UI. It adds two calls through PlayGamesPlatform.Instance: one opens a
 * single named leaderboard and one opens the achievements list. Each method other than
 * Authenticate checks Social.localUser.authenticated first. Results are only logged.
 */
using GooglePlayGames;
using UnityEngine;

public class GooglePlayServicesUtil
{
	private static System.Action<bool> authenticateCallback;
	private static System.Action<bool> setScoreCallback;

	public static void Authenticate() {
		Social.localUser.Authenticate((bool success) => {
	    if (success) {
	        Debug.Log("Authentication successful");
	    }
	    else
	    {
	        Debug.Log("Failed to authenticate");
	    }
	  });
	}
	
	public static void SetScore(long score, long crashes) {
		if (Social.localUser.authenticated) {
			Social.ReportScore(score, Constants.ANDROID_LEADERBOARD_HIGH_SCORES, (bool success) => {
				if (success) {
		        // Logs the leaderboard ID itself and not a fixed label, so the log shows which ID
		        // was used.
		        Debug.Log("Set leaderboard score successful (" + Constants.ANDROID_LEADERBOARD_HIGH_SCORES + ", " + score + ")");
				// The crash count is reported only after the high-score report succeeds. A failed
				// first report means no crash count is sent.
				SetScoreCrashes(crashes);
				}
				else
		    {
		        Debug.Log("Failed at set leaderboard score");		        
		    }
			});
		} else {
		  Debug.Log("Failed to authenticate at Set Score");
		}
	}	
	
	public static void SetScoreCrashes(long crashes) {
		if (Social.localUser.authenticated) {
			Social.ReportScore(crashes, Constants.ANDROID_LEADERBOARD_CRASHES, (bool success) => {
				if (success) {
		        Debug.Log("Set leaderboard score successful (" + Constants.ANDROID_LEADERBOARD_CRASHES + ", " + crashes + ")"); 
				}
				else
		    {
		        Debug.Log("Failed at set leaderboard score crashes");		        
		    }
			});
		} else {
		  Debug.Log("Failed to authenticate at Set Score Crashes");
		}
	}
	
	public static void SetAchievements(string achievementId, float percentage) {
		if (Social.localUser.authenticated) {
			Social.ReportProgress(achievementId, percentage, (bool success) => {
			});
		} else {
		  Debug.Log("Failed to authenticate at Set Achievements");
			// Starts a sign-in without retrying the progress report afterwards.
			Authenticate();
		}
	}
	
	public static void ShowLeaderboard() {
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		} else {
		  Debug.Log("Failed to authenticate at Show Leaderboard");
			Authenticate();
		}
	}
	
	public static void ShowLeaderboard(string leaderboard) {
		if (Social.localUser.authenticated) {
			// Opens the named leaderboard directly, whereas the overload without a parameter uses
			// Social's default leaderboard UI.
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
		} else {
		  Debug.Log("Failed to authenticate at Show Leaderboard");
			Authenticate();
		}
	}
	
	public static void ShowAchievements() {
		if (Social.localUser.authenticated) {
			// Uses the Play Games instance because the achievements list is opened there and not
			// through Social.
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		} else {
		  Debug.Log("Failed to authenticate at Show Achievements");
			Authenticate();
		}	
	}
}
