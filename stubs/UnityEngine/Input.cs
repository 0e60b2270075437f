// Part of the Unity engine stand-in (not the real engine): Input, fed by the host (Host.PressKey/HoldKey/ReleaseKey).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys come only from the host: queued presses, holds and releases become the held, down and
    /// up sets in BeginFrame, and a pressed key is released the next frame unless it is also held.
    /// Scroll, text and touch stay empty here, unlike Unity, which reports the device.
    /// </summary>
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static readonly List<KeyCode> s_press = new List<KeyCode>(), s_hold = new List<KeyCode>(), s_release = new List<KeyCode>(), s_autoRelease = new List<KeyCode>();

        // ---- host side ----
        internal static void Press(KeyCode k) => s_press.Add(k);
        internal static void Hold(KeyCode k) => s_hold.Add(k);
        internal static void Release(KeyCode k) => s_release.Add(k);
        internal static void BeginFrame()
        {
            s_down.Clear(); s_up.Clear();
            foreach (var k in s_autoRelease) if (s_held.Remove(k)) s_up.Add(k);
            foreach (var k in s_release) if (s_held.Remove(k)) s_up.Add(k);
            s_autoRelease.Clear(); s_release.Clear();
            foreach (var k in s_press) { s_down.Add(k); s_held.Add(k); s_autoRelease.Add(k); }
            foreach (var k in s_hold) { if (!s_held.Contains(k)) s_down.Add(k); s_held.Add(k); s_autoRelease.Remove(k); }
            s_press.Clear(); s_hold.Clear();
        }
        internal static void Reset()
        {
            s_held.Clear(); s_down.Clear(); s_up.Clear(); s_press.Clear(); s_hold.Clear(); s_release.Clear(); s_autoRelease.Clear();
            mousePosition = default;
        }

        // ---- keys ----
        public static bool GetKey(KeyCode key) => s_held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
        public static bool GetKey(string name) => GetKey(KeyFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));
        public static bool anyKey => s_held.Count > 0;
        public static bool anyKeyDown => s_down.Count > 0;
        public static string inputString => "";

        static readonly Dictionary<string, KeyCode> s_names = new Dictionary<string, KeyCode>
        {
            ["backspace"] = KeyCode.Backspace, ["tab"] = KeyCode.Tab, ["return"] = KeyCode.Return, ["escape"] = KeyCode.Escape,
            ["space"] = KeyCode.Space, ["delete"] = KeyCode.Delete, ["enter"] = KeyCode.KeypadEnter, ["insert"] = KeyCode.Insert,
            ["home"] = KeyCode.Home, ["end"] = KeyCode.End, ["page up"] = KeyCode.PageUp, ["page down"] = KeyCode.PageDown,
            ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow,
            ["[.]"] = KeyCode.KeypadPeriod, ["[/]"] = KeyCode.KeypadDivide, ["[*]"] = KeyCode.KeypadMultiply, ["[-]"] = KeyCode.KeypadMinus,
            ["[+]"] = KeyCode.KeypadPlus, ["equals"] = KeyCode.KeypadEquals,
            ["left shift"] = KeyCode.LeftShift, ["right shift"] = KeyCode.RightShift, ["left ctrl"] = KeyCode.LeftControl,
            ["right ctrl"] = KeyCode.RightControl, ["left alt"] = KeyCode.LeftAlt, ["right alt"] = KeyCode.RightAlt,
        };
        internal static KeyCode KeyFromName(string name)
        {
            string n = (name ?? "").ToLowerInvariant();
            if (s_names.TryGetValue(n, out var k)) return k;
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return (KeyCode)n[0];
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return (KeyCode)n[0];
            if (n.Length == 3 && n[0] == '[' && n[2] == ']' && char.IsDigit(n[1])) return (KeyCode)((int)KeyCode.Keypad0 + (n[1] - '0'));
            if (n.Length >= 2 && n[0] == 'f' && int.TryParse(n.Substring(1), out int f) && f >= 1 && f <= 15) return (KeyCode)((int)KeyCode.F1 + f - 1);
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int m) && m >= 0 && m <= 6) return (KeyCode)((int)KeyCode.Mouse0 + m);
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        // ---- buttons and axes ----
        static KeyCode[] Button(string buttonName)
        {
            // Only these six names are set up, each bound to fixed keys with no joystick buttons;
            // Unity reads buttons from the project's input settings.
            switch (buttonName)
            {
                case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter };
                case "Cancel": return new[] { KeyCode.Escape };
                case "Fire1": return new[] { KeyCode.Mouse0, KeyCode.LeftControl };
                case "Fire2": return new[] { KeyCode.Mouse1, KeyCode.LeftAlt };
                case "Fire3": return new[] { KeyCode.Mouse2, KeyCode.LeftShift };
                case "Jump": return new[] { KeyCode.Space };
                default: throw new ArgumentException("Input Button " + buttonName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            }
        }
        public static bool GetButton(string buttonName) { foreach (var k in Button(buttonName)) if (GetKey(k)) return true; return false; }
        public static bool GetButtonDown(string buttonName) { foreach (var k in Button(buttonName)) if (GetKeyDown(k)) return true; return false; }
        public static bool GetButtonUp(string buttonName) { foreach (var k in Button(buttonName)) if (GetKeyUp(k)) return true; return false; }
        /// <summary>
        /// Every axis reads 0 and the name is never checked, whereas Unity returns the axis value
        /// and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;

        // ---- mouse and touch ----
        public static Vector3 mousePosition { get; internal set; }
        public static Vector2 mouseScrollDelta => default;
        public static bool mousePresent => true;
        public static bool GetMouseButton(int button) => GetKey((KeyCode)((int)KeyCode.Mouse0 + button));
        public static bool GetMouseButtonDown(int button) => GetKeyDown((KeyCode)((int)KeyCode.Mouse0 + button));
        public static bool GetMouseButtonUp(int button) => GetKeyUp((KeyCode)((int)KeyCode.Mouse0 + button));
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
    }
}
