/*
 * Shared connection vocabulary: a callback type that takes a ConnectionBase, the reasons a
 * connection may be retried, and the lifecycle states a connection can be in.
 */
namespace BestHTTP
{
    internal delegate void ConnectionEventDelegate(ConnectionBase connection);

    internal enum ConnectionRetryReasons
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }

    internal enum ConnectionLifecycleStates
    {
        Initial,
        Processing,
        Redirected,
        Upgraded,
        WaitForProtocolShutdown,
        WaitForRecycle,
        Free,
        AbortRequested,
        TimedOut,
        Closed
    }
}
