namespace BestHTTP.SignalR
{
    /// <summary>
    /// Initial is 0 and therefore the default. Reconnecting is declared before Starting and
    /// Started, which matters to any code that compares these values by number.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// Initial state
        /// </summary>
        Initial,

        /// <summary>
        /// Trying to connect to the server using this transport
        /// </summary>
        Connecting,

        /// <summary>
        /// Trying to reconnect to the server using this transport
        /// </summary>
        Reconnecting,

        /// <summary>
        /// Starting the connection, onced it's started it sends it to the user
        /// </summary>
        Starting,

        /// <summary>
        /// It's running, up and connected
        /// </summary>
        Started,

        /// <summary>
        /// Disconnecting from the server
        /// </summary>
        Closing,

        /// <summary>
        /// Successfully disconnected from the server
        /// </summary>
        Closed
    }
}
