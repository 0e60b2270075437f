/*
 * Runs the game headless from the command line. It reads the flags, can start the local
 * CabinetServer.ServerHost, and hooks text printing. It then registers every scene builder, loads
 * the first scene and steps frames until the time limit or a quit request. Keys come from the
 * --keys script, which the main loop replays with gaps, and from standard input, read on a
 * background thread and handed to Host.Post. Both paths end in Press.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Player
{
    /// <summary>The start: plays the engine's part. Loads the first scene, runs frames, feeds keys from --keys and
    /// standard input, and prints Debug lines and every UI Text whose value changes.</summary>
    public static class Program
    {
        public const string BootScene = "Start";

        /// <summary>
        /// Returns 2 after printing usage for any unknown argument, and 0 when the loop ends. A
        /// flag that takes a value must be followed by one, since args[++i] reads the next slot.
        /// </summary>
        public static int Main(string[] args)
        {
            string scene = BootScene, keys = null;
            float seconds = 20f;
            bool fast = false, server = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[++i]; break;
                    case "--keys": keys = args[++i]; break;
                    // Invariant culture makes "--seconds 2.5" parse the same under every locale,
                    // while "2,5" throws FormatException.
                    case "--seconds": seconds = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "--fast": fast = true; break;
                    case "--server": server = true; break;
                    case "--android": Application.platform = RuntimePlatform.Android; break;
                    default: Console.Error.WriteLine("usage: player [--scene NAME] [--keys \"KEY click:Button type:Field=text wait:2 KEY\"] [--seconds N] [--fast] [--server] [--android]"); return 2;
                }
            }

            CabinetServer.ServerHost host = null;
            if (server)
            {
                host = new CabinetServer.ServerHost();
                // The port comes from CABINET_SERVER_PORT, or 8085 when it is unset. A non-numeric
                // value throws here, before any scene loads.
                int port = int.Parse(Environment.GetEnvironmentVariable("CABINET_SERVER_PORT") ?? "8085");
                Console.WriteLine("server stand-in at " + host.Start(port));
            }

            // Each change prints as "[text] Bahiti/Creditos = 10", with the path built by
            // SceneKit.PathOf.
            Host.TextChanged += (c, value) => Console.WriteLine("[text] " + SceneKit.PathOf(c) + " = " + value);
            SceneKit.RegisterAll();
            Host.LoadFirstScene(scene);

            // Only the main loop reads this queue; tokens from standard input bypass it and its
            // timing.
            var script = new Queue<string>(Tokens(keys));
            // A background thread, so an open standard input does not keep the process alive after
            // Main returns.
            var input = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    foreach (var k in Tokens(line)) Host.Post(() => Press(k));
            }) { IsBackground = true };
            input.Start();

            const float dt = 1f / 30f;
            // Example: with --keys "Space wait:2 E", Space goes at Time.time 0.5. The wait token
            // is taken at 1.0 and moves the next key to 3.0, where E is pressed. The loop takes at
            // most one token per frame.
            float nextKey = 0.5f;
            while (Time.time < seconds && !Host.QuitRequested)
            {
                if (script.Count > 0 && Time.time >= nextKey)
                {
                    var k = script.Dequeue();
                    if (k.StartsWith("wait:")) nextKey = Time.time + float.Parse(k.Substring(5), CultureInfo.InvariantCulture);
                    else { Press(k); nextKey = Time.time + 0.5f; }
                }
                Host.Step(dt);
                // Without --fast each frame sleeps (int)33.33 = 33 ms; with it, frames run back to
                // back.
                if (!fast) Thread.Sleep((int)(dt * 1000));
            }
            host?.Stop();
            return 0;
        }

        /// <summary>
        /// Splits on spaces and commas and drops empty pieces, so "A, Space" gives A and Space, and
        /// null or blank input gives nothing. Typed text therefore cannot hold a space or comma.
        /// </summary>
        static IEnumerable<string> Tokens(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) yield break;
            foreach (var t in s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)) yield return t;
        }

        static void Press(string key)
        {
            // click:NAME clicks a button or toggle, type:NAME=TEXT fills an input field (the user's touch)
            if (key.StartsWith("click:") || key.StartsWith("type:"))
            {
                // Splitting with a limit of 2 keeps later '=' in the text, so "type:Name=a=b"
                // types "a=b". Both prefixes share this path, and only the presence of '=' decides
                // between typing and clicking.
                var arg = key.Substring(key.IndexOf(':') + 1).Split(new[] { '=' }, 2);
                var go = GameObject.Find(arg[0]);
                if (go == null) Console.WriteLine("[player] no object " + arg[0]);
                else if (arg.Length > 1 && go.GetComponent<UnityEngine.UI.InputField>() != null) go.GetComponent<UnityEngine.UI.InputField>().text = arg[1];
                else if (arg.Length == 1 && go.GetComponent<UnityEngine.UI.Selectable>() is UnityEngine.UI.Selectable s && !(s.enabled && s.interactable)) Console.WriteLine("[player] " + arg[0] + " does not respond to a touch");
                else if (arg.Length == 1 && go.GetComponent<UnityEngine.UI.Toggle>() != null) go.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                else if (arg.Length == 1 && go.GetComponent<UnityEngine.UI.Button>() != null) go.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                else Console.WriteLine("[player] no " + (arg.Length > 1 ? "input field " : "button or toggle ") + arg[0]);
                return;
            }
            // Case-insensitive: "space" and "Space" both give KeyCode.Space.
            if (Enum.TryParse(key, true, out KeyCode code)) Host.PressKey(code);
            else Console.WriteLine("[player] unknown key " + key);
        }
    }
}
