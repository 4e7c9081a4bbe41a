namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Messages listener interface to receive connections messages.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Invoked when a message is received from a remote endpoint.
        /// Only invoked while inside a room.
		/// <param name="remoteEndpointId">The id of the sender</param>
		/// <param name="data">The data to report</param>
		/// <param name="isReliableMessage">True if the message is reliable</param>
        /// </summary>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Invoked when a remote endpoint is disconnected.
        /// Only invoked while inside a room.
		/// <param name="remoteEndpointId">The id of the remote Endpoint </param>
        /// </summary>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
