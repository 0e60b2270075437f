/*
 * State and mode enums for the SignalR Core client: transport and connection states, its one
 * transport type (WebSocket), and binary or text transfer.
 */
using BestHTTP.SignalRCore.Messages;

namespace BestHTTP.SignalRCore
{
    public enum TransportStates
    {
        Initial,
        Connecting,
        Connected,
        Closing,
        Failed,
        Closed
    }

    public enum ConnectionStates
    {
        Initial,
        Authenticating,
        Negotiating,
        Connected,
        CloseInitiated,
        Closed
    }

    public enum TransportTypes
    {
        WebSocket
    }

    public enum TransferModes
    {
        Binary,
        Text
    }
}
