// Part of the Unity engine stand-in (not the real engine): Application, Screen, SystemInfo and their enums.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    /// <summary>
    /// Only four of Unity's languages are defined, with Unity's values.
    /// </summary>
    public enum SystemLanguage { English = 10, Portuguese = 28, Spanish = 34, Unknown = 42 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        static LogCallback s_legacyCallback;
        [Obsolete("Use Application.logMessageReceived")]
        public static void RegisterLogCallback(LogCallback handler) => s_legacyCallback = handler;
        [Obsolete("Use Application.logMessageReceivedThreaded")]
        public static void RegisterLogCallbackThreaded(LogCallback handler) => s_legacyCallback = handler;
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            try
            {
                s_legacyCallback?.Invoke(condition, stackTrace, type);
                logMessageReceived?.Invoke(condition, stackTrace, type);
                logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e) { Console.Out.WriteLine("[Exception] in log callback: " + e.GetType().Name + ": " + e.Message); }
        }

        static string Env(string name, string fallback) { var v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? fallback : v; }

        /// <summary>
        /// Read from CABINET_VERSION, or "1.0" when that is unset or empty; Unity reports the
        /// version from the player settings.
        /// </summary>
        public static string version => Env("CABINET_VERSION", "1.0");
        public static string unityVersion => "2019.4.40f1";
        /// <summary>The setter is host-only (a test can pretend to be Android).</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool isConsolePlatform => false;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Unity gives a per-user product folder; this stub uses CABINET_DATA, or "persistent"
        /// under the working directory, and creates it on each read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Env("CABINET_DATA", Path.Combine(Directory.GetCurrentDirectory(), "persistent"));
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), "cabinet-cache");
        public static string identifier => "com.cabinet.games";
        public static string productName => "Cabinet";
        public static string companyName => "Cabinet";
        /// <summary>
        /// Settable and never measured here; Unity's is read-only and reflects the real network.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Portuguese;

        public static bool CanStreamedLevelBeLoaded(string levelName) => Host.SceneIndex(levelName) >= 0;
        public static bool CanStreamedLevelBeLoaded(int levelIndex) => levelIndex >= 0 && levelIndex < Host.Scenes.Count;
        /// <summary>
        /// Only logs the URL; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => Host.Quit();
        /// <summary>
        /// The exit code is dropped here; Unity passes it to the process.
        /// </summary>
        public static void Quit(int exitCode) => Host.Quit();

        internal static void Reset()
        {
            platform = RuntimePlatform.WindowsPlayer; runInBackground = false; targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; systemLanguage = SystemLanguage.Portuguese;
            logMessageReceived = null; logMessageReceivedThreaded = null; s_legacyCallback = null;
        }
    }

    public static class Screen
    {
        static int s_w = 800, s_h = 600;
        public static int width => s_w;
        public static int height => s_h;
        public static bool fullScreen { get; set; }
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.Windowed;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static float dpi => 96f;
        public static Resolution currentResolution => new Resolution { width = s_w, height = s_h, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        /// <summary>
        /// Applies at once here; Unity changes the resolution when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { s_w = width; s_h = height; fullScreen = fullscreen; }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
        public static void SetResolution(int width, int height, FullScreenMode mode) { SetResolution(width, height, mode != FullScreenMode.Windowed); fullScreenMode = mode; }
        internal static void Reset()
        {
            s_w = 800; s_h = 600; fullScreen = false; fullScreenMode = FullScreenMode.Windowed;
            sleepTimeout = SleepTimeout.SystemSetting; orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // CABINET_DEVICE_ID, or a fixed id when that is unset or empty; Unity derives the
            // identifier from the device.
            get { var v = Environment.GetEnvironmentVariable("CABINET_DEVICE_ID"); return string.IsNullOrEmpty(v) ? "DEV-LOCAL-0001" : v; }
        }
        public static string deviceModel => "Cabinet PC";
        public static string deviceName => "cabinet";
        public static DeviceType deviceType { get; set; } = DeviceType.Desktop;
        public static string operatingSystem => "Windows 10  (10.0.0) 64bit";
        public static int systemMemorySize { get; set; } = 4096;
        public static int graphicsMemorySize => 1024;
        public static string graphicsDeviceName => "Stand-in GPU";
        public static int processorCount => Environment.ProcessorCount;
        public static string processorType => "Stand-in CPU";
    }
}
