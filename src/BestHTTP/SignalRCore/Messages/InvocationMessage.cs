/*
 * SignalR Core message kinds and the shape of an invocation message: its kind, id, nonblocking
 * flag, target and argument array.
 */
namespace BestHTTP.SignalRCore.Messages
{
    public enum MessageTypes
    {
        Handshake,
        Invocation,
        StreamItem,
        Completion,
        StreamInvocation,
        CancelInvocation,
        Ping,
        Close
    }

    public struct InvocationMessage
    {
        public MessageTypes type;
        public string invocationId;
        public bool nonblocking;
        public string target;
        public object[] arguments;
    }
}
