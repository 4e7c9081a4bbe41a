// Stand-ins for the device and platform services the game calls through Unity: the Android bridge
// (prints each call with its arguments), Social sign-in and leaderboards (signs in, keeps what is
// reported, prints it when a leaderboard or achievements screen is asked for), Game Center's
// banner, Analytics (prints each event) and Unity Ads (a rewarded video that is ready and plays to
// its end).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) =>
			Engine.Log("[device] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");

		public T CallStatic<T>(string methodName, params object[] args) => Make<T>(className + "." + methodName + "()");
		public T GetStatic<T>(string fieldName) => Make<T>(className + "." + fieldName);

		static T Make<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);

		public override string ToString() => className;
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Social {
		public static SocialPlatforms.LocalUser localUser { get; private set; } = new SocialPlatforms.LocalUser();
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		internal static void Reset() {
			localUser = new SocialPlatforms.LocalUser();
			scores.Clear();
			progress.Clear();
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (localUser.authenticated) scores[board] = score;
			callback(localUser.authenticated);
		}

		public static void ReportProgress(string achievementId, double percent, Action<bool> callback) {
			if (localUser.authenticated) progress[achievementId] = Math.Max(percent, progress.TryGetValue(achievementId, out double p) ? p : 0);
			callback(localUser.authenticated);
		}

		public static void ShowLeaderboardUI() => ShowLeaderboard(null);

		internal static void ShowLeaderboard(string board) => Engine.Log("[services] leaderboard" + (board == null ? "s" : " " + board) + ": "
			+ string.Join(", ", scores.Where(s => board == null || s.Key == board).Select(s => s.Key + " " + s.Value)));

		internal static void ShowAchievements() => Engine.Log("[services] achievements: "
			+ string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
	}
}

namespace UnityEngine.SocialPlatforms {
	public class LocalUser {
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			Engine.Log("[services] signed in");
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public static class GameCenterPlatform {
		public static void ShowDefaultAchievementCompletionBanner(bool value) => Engine.Log("[game center] achievement banner " + (value ? "on" : "off"));
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Engine.Log("[analytics] " + customEventName + " " + string.Join(" ", eventData.Select(e => e.Key + "=" + e.Value)));
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId, ShowOptions options) {
			Engine.Log("[ads] " + placementId + " played to its end");
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
