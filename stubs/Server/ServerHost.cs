// Stand-in for the cabinet's PHP server (not the real server): a small Kestrel web server serving
// HTTPS on 127.0.0.1 (as the real server does: LogJogada keeps only "https" queries) with a
// self-signed certificate made at start, answering GET /<script>.php?query from in-memory state
// (ServerState). Endpoints are static methods marked [Php("name.php")], found by reflection; each
// area adds its own Endpoints.<Area>.cs and State.<Area>.cs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace CabinetServer
{
    /// <summary>
    /// Marks an endpoint: <c>static R Handler(ServerState state, NameValueCollection query)</c> where R is
    /// string (text/JSON body, status 200), byte[] (binary body, status 200), Reply, or object holding one of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class PhpAttribute : Attribute
    {
        public PhpAttribute(string script)
        {
            Script = script;
        }

        /// <summary>The script file name, e.g. "pix.php".</summary>
        public string Script { get; private set; }
    }

    /// <summary>A reply with its own status code (and, for a download, bytes).</summary>
    public sealed class Reply
    {
        public Reply(int status, string body)
        {
            Status = status;
            Body = Encoding.UTF8.GetBytes(body ?? "");
            ContentType = "text/html; charset=UTF-8";
        }

        public Reply(int status, byte[] body, string contentType = "application/octet-stream")
        {
            Status = status;
            Body = body ?? new byte[0];
            ContentType = contentType;
        }

        public int Status { get; private set; }
        public byte[] Body { get; private set; }
        public string ContentType { get; private set; }
    }

    sealed class NoLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
        public Task StopAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
    }

    /// <summary>The server: Start(port) serves until Stop(). Handler calls run one at a time, under a lock on State.</summary>
    public class ServerHost : IDisposable
    {
        private readonly Dictionary<string, MethodInfo> handlers;
        private WebApplication app;

        public ServerHost() : this(new ServerState())
        {
        }

        public ServerHost(ServerState state)
        {
            State = state;
            handlers = FindHandlers();
        }

        /// <summary>The in-memory state the handlers read and write. Lock it to change it while the server runs.</summary>
        public ServerState State { get; private set; }

        /// <summary>The base URL, e.g. "https://127.0.0.1:8085/" (null when stopped).</summary>
        public string BaseUrl { get; private set; }

        public int Port { get; private set; }

        /// <summary>The scripts that have a handler.</summary>
        public ICollection<string> Scripts { get { return handlers.Keys; } }

        /// <summary>Starts listening on 127.0.0.1:port (0 = a free port) and returns the base URL, ending in "/".</summary>
        public string Start(int port)
        {
            if (app != null) throw new InvalidOperationException("Server already started");
            X509Certificate2 cert = SelfSigned();
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
                builder.Logging.ClearProviders();
                // No console lifetime: Ctrl+C and SIGTERM stay with the program that hosts the server.
                builder.Services.AddSingleton<IHostLifetime, NoLifetime>();
                builder.WebHost.UseKestrel(k => k.Listen(IPAddress.Loopback, p, l => l.UseHttps(cert)));
                WebApplication a = builder.Build();
                a.Run(Serve);
                try
                {
                    a.StartAsync().GetAwaiter().GetResult();
                }
                catch (IOException)
                {
                    ((IDisposable)a).Dispose();
                    if (port != 0 || attempt >= 5) throw;
                    continue;
                }
                app = a;
                Port = p;
                BaseUrl = "https://127.0.0.1:" + p + "/";
                return BaseUrl;
            }
        }

        public void Stop()
        {
            WebApplication a = app;
            if (a == null) return;
            app = null;
            a.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)a).Dispose();
            BaseUrl = null;
        }

        /// <summary>A certificate for 127.0.0.1/localhost/::1, made at each start; nothing is stored.</summary>
        private static X509Certificate2 SelfSigned()
        {
            using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
            {
                CertificateRequest req = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256);
                SubjectAlternativeNameBuilder san = new SubjectAlternativeNameBuilder();
                san.AddIpAddress(IPAddress.Loopback);
                san.AddIpAddress(IPAddress.IPv6Loopback);
                san.AddDnsName("localhost");
                req.CertificateExtensions.Add(san.Build());
                using (X509Certificate2 c = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30)))
                    return X509CertificateLoader.LoadPkcs12(c.Export(X509ContentType.Pkcs12), null);
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private static int FreePort()
        {
            TcpListener t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        private static Dictionary<string, MethodInfo> FindHandlers()
        {
            Dictionary<string, MethodInfo> found = new Dictionary<string, MethodInfo>(StringComparer.Ordinal);
            foreach (Type type in typeof(ServerHost).Assembly.GetTypes())
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    foreach (PhpAttribute php in m.GetCustomAttributes<PhpAttribute>())
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length != 2 || ps[0].ParameterType != typeof(ServerState) || ps[1].ParameterType != typeof(NameValueCollection) || m.ReturnType == typeof(void))
                            throw new InvalidOperationException("[Php(\"" + php.Script + "\")] " + type.FullName + "." + m.Name +
                                " must be static R " + m.Name + "(ServerState state, NameValueCollection query)");
                        if (found.ContainsKey(php.Script))
                            throw new InvalidOperationException("Two handlers for " + php.Script + ": " + found[php.Script].DeclaringType.FullName + "." + found[php.Script].Name + " and " + type.FullName + "." + m.Name);
                        found.Add(php.Script, m);
                    }
                }
            }
            return found;
        }

        private async Task Serve(HttpContext ctx)
        {
            Reply reply;
            try
            {
                string path = ctx.Request.Path.Value ?? "";
                string script = path.Substring(path.LastIndexOf('/') + 1);
                string query = ctx.Request.QueryString.Value ?? "";
                Console.WriteLine(ctx.Request.Method + " " + script + query);
                MethodInfo handler;
                if (!handlers.TryGetValue(script, out handler))
                {
                    reply = new Reply(404, "Not Found: " + script);
                }
                else
                {
                    NameValueCollection q = HttpUtility.ParseQueryString(query.StartsWith("?") ? query.Substring(1) : query, Encoding.UTF8);
                    object result;
                    lock (State)
                    {
                        result = handler.Invoke(null, new object[] { State, q });
                    }
                    reply = ToReply(result);
                }
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("  500 " + inner);
                reply = new Reply(500, inner.GetType().Name + ": " + inner.Message);
            }
            try
            {
                ctx.Response.StatusCode = reply.Status;
                ctx.Response.ContentType = reply.ContentType;
                ctx.Response.ContentLength = reply.Body.Length;
                await ctx.Response.Body.WriteAsync(reply.Body, 0, reply.Body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("  reply not sent: " + e.Message);
            }
        }

        private static Reply ToReply(object result)
        {
            if (result == null) return new Reply(200, "");
            Reply r = result as Reply;
            if (r != null) return r;
            string s = result as string;
            if (s != null) return new Reply(200, s);
            byte[] b = result as byte[];
            if (b != null) return new Reply(200, b);
            if (result is ValueTuple<int, string>)
            {
                ValueTuple<int, string> t = (ValueTuple<int, string>)result;
                return new Reply(t.Item1, t.Item2);
            }
            return new Reply(200, result.ToString());
        }
    }
}
