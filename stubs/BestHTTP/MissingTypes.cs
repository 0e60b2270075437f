// Stand-in declarations for BestHTTP types (not the real BestHTTP library): empty types that the
// vendored files in src/BestHTTP name in delegate and interface signatures. Nothing in the game uses them.
namespace BestHTTP
{
    internal class ConnectionBase { }
}

namespace BestHTTP.PlatformSupport.Memory
{
    // Placeholder so the vendored `using BestHTTP.PlatformSupport.Memory;` lines resolve.
    internal static class PlaceholderMemory { }
}

namespace BestHTTP.ServerSentEvents
{
    public class EventSource { }
    public class Message { }
}

namespace BestHTTP.SignalR
{
    public class Connection { }
}

namespace BestHTTP.SignalR.Hubs
{
    public class Hub { }
}

namespace BestHTTP.SignalR.Messages
{
    public class ClientMessage { }
    public class MethodCallMessage { }
    public class ResultMessage { }
    public class FailureMessage { }
    public class ProgressMessage { }
}

namespace BestHTTP.SignalR.Transports
{
    public class TransportBase { }
}

namespace BestHTTP.SignalRCore
{
    public class HubConnection { }
}

namespace BestHTTP.SignalRCore.Messages
{
    public class Message { }
}
