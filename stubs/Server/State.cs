// Stand-in for the cabinet's PHP server (not the real server): its in-memory state. Each area adds
// its own fields in its own file, stubs/Server/State.<Area>.cs, as `public partial class ServerState`.
namespace CabinetServer
{
    public partial class ServerState
    {
    }
}
