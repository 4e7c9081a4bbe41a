// Stand-in for the Google Play Games plug-in, on the Social stand-in (Services.cs), and the types
// that the plug-in fragments kept in the game's sources name (declared, nothing more).
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static void Activate() => Engine.Log("[play games] activated");
		public void ShowLeaderboardUI(string leaderboardId) => Social.ShowLeaderboard(leaderboardId);
		public void ShowAchievementsUI() => Social.ShowAchievements();
	}

	public class TokenClient { }

	public class PlayGamesLocalUser {
		public class PlayerStats { }
	}
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi {
	public enum CommonStatusCodes { Success }
	public enum ResponseStatus { Success }
}

namespace GooglePlayGames.BasicApi.Events {
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby {
	public struct EndpointDetails { }
}

namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats {
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
