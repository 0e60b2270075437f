// Stand-in for BestHTTP's HTTPManager (not the real BestHTTP library): only the members the game calls,
// plus the one shared HttpClient the stand-in HTTPRequest uses.
using System;
using System.Net.Http;
using System.Net.Security;

namespace BestHTTP
{
    public static class HTTPManager
    {
        private static readonly object gate = new object();
        private static HttpClient client;
        private static byte maxConnectionPerServer = 6;

        /// <summary>Connections per server; read when the shared client is first created.</summary>
        public static byte MaxConnectionPerServer
        {
            get { return maxConnectionPerServer; }
            set { maxConnectionPerServer = value; }
        }

        /// <summary>The one shared client (created on first use).</summary>
        internal static HttpClient Client
        {
            get
            {
                lock (gate)
                {
                    if (client == null)
                    {
                        SocketsHttpHandler handler = new SocketsHttpHandler
                        {
                            MaxConnectionsPerServer = Math.Max(1, (int)maxConnectionPerServer),
                            ConnectTimeout = TimeSpan.FromSeconds(20),
                            UseProxy = false,
                        };
                        // The server stand-in serves HTTPS on loopback with a self-signed certificate:
                        // accepted for loopback hosts only, every other host gets the normal validation.
                        handler.SslOptions.RemoteCertificateValidationCallback = (sender, cert, chain, errors) =>
                            errors == SslPolicyErrors.None || IsLoopback(((SslStream)sender).TargetHostName);
                        client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(60) };
                    }
                    return client;
                }
            }
        }

        private static bool IsLoopback(string host)
        {
            host = (host ?? "").Trim('[', ']');
            return host == "127.0.0.1" || host == "localhost" || host == "::1";
        }
    }
}
