namespace BestHTTP.SignalR
{
    /// <summary>
    /// WebSocket is declared first, so it is the default value.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// WebSockets transport
        /// </summary>
        WebSocket,

        /// <summary>
        /// Server-Sent Events transport
        /// </summary>
        ServerSentEvents,

        /// <summary>
        /// Long-Pooling transport
        /// </summary>
        LongPoll
    }
}
