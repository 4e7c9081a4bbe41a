/*
 * Platform hooks behind the Play Games client: building a token client and a platform
 * configuration, and fetching player stats asynchronously, with the result and a status code
 * handed to a callback.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(IntPtr apiClient, Action<CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);

        PlatformConfiguration CreatePlatformConfiguration();
    }
}
