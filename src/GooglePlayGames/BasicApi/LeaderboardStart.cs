namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// How the leaderboard collection scores should be sorted.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Top Scores. Get the scores on the leaderboard starting at Rank 1.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Player Centered. Get the scores on the leaderboard centered around
        /// the current player's high score.
        /// </summary>
        PlayerCentered = 2,
    }
}
