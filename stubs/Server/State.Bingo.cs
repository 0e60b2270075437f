// Server stand-in state for the bingo statistics: the last snapshot each cabinet sent per game.
using System.Collections.Generic;

namespace CabinetServer
{
    public partial class ServerState
    {
        /// <summary>Key: login + "/" + game name; value: the counters as sent.</summary>
        public readonly Dictionary<string, Dictionary<string, string>> EstatisticasEltenor = new Dictionary<string, Dictionary<string, string>>();
    }
}
