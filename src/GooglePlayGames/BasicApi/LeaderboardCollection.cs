namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which set of players the leaderboard scores are taken from.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboard scores.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboard scores.
        /// </summary>
        Social = 2
    }
}
