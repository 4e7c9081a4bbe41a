namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Represents a entry handler when this client is added or joins a Real Time or Turn based match,
    /// when the match has been established and the game is ready to start.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
