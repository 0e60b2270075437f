// Stand-in for the cabinet's PHP server (not the real server): `dotnet run --project stubs/Server`
// serves on 127.0.0.1:$CABINET_SERVER_PORT (default 8085) until Ctrl+C or SIGTERM.
using System;
using System.Threading;

namespace CabinetServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8085;
            string setting = Environment.GetEnvironmentVariable("CABINET_SERVER_PORT");
            if (!string.IsNullOrEmpty(setting) && !int.TryParse(setting, out port))
            {
                Console.Error.WriteLine("CABINET_SERVER_PORT is not a number: " + setting);
                return 2;
            }
            ManualResetEvent stop = new ManualResetEvent(false);
            using (ServerHost host = new ServerHost())
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                string url = host.Start(port);
                Console.WriteLine("Cabinet server stand-in on " + url + " (" + host.Scripts.Count + " scripts); Ctrl+C stops it");
                stop.WaitOne();
                Console.WriteLine("Stopping");
            }
            return 0;
        }
    }
}
