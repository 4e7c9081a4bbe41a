namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Hidden - Default. An event that is hidden from the UI.
    /// Revealed - An event that is revealed to the UI.
    /// </summary>
    public enum EventVisibility
    {
        /// Hidden - default. An event that is hidden from the UI.
        Hidden = 1,

        /// Revealed - An event that is revealed to the UI.
        Revealed = 2
    }
}
