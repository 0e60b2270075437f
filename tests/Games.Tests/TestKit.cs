using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    /// <summary>Each test starts from a clean engine: own PlayerPrefs file, scenes registered, and, when asked,
    /// the server stand-in on a free loopback port that Configs reads through CABINET_SERVER.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        protected CabinetServer.ServerHost Server;

        protected EngineTest(bool withServer = false)
        {
            Host.Reset();
            PlayerPrefs.Load(PrefsFile);
            UnityEngine.Random.Seed(1);   // the same draws on every run
            if (withServer)
            {
                Server = new CabinetServer.ServerHost();
                Environment.SetEnvironmentVariable("CABINET_SERVER", Server.Start(0));
            }
            Player.SceneKit.RegisterAll();
        }

        protected static void Run(float seconds) => Host.Run(seconds);

        /// <summary>Steps frames (letting HTTP replies arrive) until cond holds or the real time runs out.</summary>
        protected static bool Until(Func<bool> cond, int milliseconds = 5000)
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            while (!cond() && sw.ElapsedMilliseconds < milliseconds) { Host.Step(1f / 30f); System.Threading.Thread.Sleep(1); }
            return cond();
        }

        public virtual void Dispose()
        {
            Host.Reset();
            Server?.Stop();
            try { File.Delete(PrefsFile); } catch (IOException) { }
        }
    }
}
