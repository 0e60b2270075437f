namespace BestHTTP.SignalR
{
    /// <summary>
    /// Initial is the first member, so an unset value reads as Initial. Each member's number
    /// follows its position, so keep the order when adding states.
    /// </summary>
    public enum ConnectionStates
    {
        /// <summary>
        /// Initial state
        /// </summary>
        Initial,

        /// <summary>
        /// Trying to acquire authentication data
        /// </summary>
        Authenticating,

        /// <summary>
        /// Negotiating protocol version and transport type with the server
        /// </summary>
        Negotiating,

        /// <summary>
        /// The transport wants to connect to the server
        /// </summary>
        Connecting,

        /// <summary>
        /// Connection successfully established
        /// </summary>
        Connected,

        /// <summary>
        /// Transport lost connection and trying to reconnect
        /// </summary>
        Reconnecting,

        /// <summary>
        /// Connection permanently closed
        /// </summary>
        Closed
    }
}
