namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Determines the preference of data source when fetching data.
    /// This applies to most resource fetch requests.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read the requested data from a local timeout controlled cache if it is up-to-date;
        /// otherwise read ir from network.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Force a network request when fetching data. This makes the request only succeed
        /// if we're connected to the network.
        /// </summary>
        ReadNetworkOnly
    }
}
