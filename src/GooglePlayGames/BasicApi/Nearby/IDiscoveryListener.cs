namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Discovery listener interface to discover other Endpoints. This is used
    /// for the advertiser.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Invoked when an endpoint is discovered.
        /// <param name="discoveredEndpoint">The endpoint that was discovered</param>
        /// </summary>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Invoked when an endpoint is lost.
        /// <param name="lostEndpointId">The id of the endpoint that was lost</param>
        /// </summary>
        void OnEndpointLost(string lostEndpointId);
    }
}
