namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// How the leaderboard collection should be time scoped.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Get scores over the last day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Get scores over the last week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Get scores since the inception of the leaderboard.
        /// </summary>
        AllTime = 3
    }
}
