namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Part of the public callback interface, used to
    /// notify the caller of a received invitation.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        Invitation invitation, bool shouldAutoAccept);
}
