// Stand-in for Unity's Android Java bridge and for the Android device behind it (not the real JNI, not a device):
// AndroidJavaClass/AndroidJavaObject as DownloadMannager and SystemBlocker call them, answered by a plain device
// (Android.Device): Build$VERSION.SDK_INT is a setting, the activity's files live under persistentDataPath, intents
// and FileProvider URIs are recorded (no activity is started), and the app-blocker plug-in
// com.r7developers.unityplugin.Plugin refuses every licence, so the blocker never runs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>A Java exception seen from C# (class or member missing, illegal argument).</summary>
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal readonly object[] args;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) : this(className, args, false) { }

        internal AndroidJavaObject(string className, object[] args, bool isClass)
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new AndroidJavaException("AndroidJavaObject: only on Android (platform " + Application.platform + ")");
            this.className = className;
            this.args = args ?? new object[0];
            if (!isClass) Android.Device.New(this);
        }

        public void Call(string methodName, params object[] args) { Android.Device.Call(this, methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) { return (T)Android.Device.Call(this, methodName, args, false); }
        public void Dispose() { }
        public override string ToString() { return Android.Device.Describe(this); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null, true)
        {
            Android.Device.FindClass(className);
        }

        public T GetStatic<T>(string fieldName) { return (T)Android.Device.Static(className, fieldName); }
        public void CallStatic(string methodName, params object[] args) { Android.Device.Call(this, methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Android.Device.Call(this, methodName, args, true); }
    }
}

namespace Android
{
    /// <summary>host-only: the plain device the bridge talks to; tests and the player read and set it.</summary>
    public static class Device
    {
        const string Plugin = "com.r7developers.unityplugin.Plugin";
        static readonly string[] Classes =
        {
            "android.os.Build$VERSION", "com.unity3d.player.UnityPlayer", "android.content.Intent", "android.net.Uri",
            "java.io.File", "android.provider.Settings", "android.support.v4.content.FileProvider", Plugin,
        };

        /// <summary>Build$VERSION.SDK_INT: setting CABINET_ANDROID_SDK, 29 by default.</summary>
        public static int SdkInt;
        /// <summary>"Install unknown apps" allowed for this app (PackageManager.canRequestPackageInstalls).</summary>
        public static bool CanRequestPackageInstalls;
        /// <summary>Usage access granted to this app by the user in the settings.</summary>
        public static bool UsageStatsPermission;
        /// <summary>Every intent passed to startActivity, in order (ToString: action, data, type, flags, class).</summary>
        public static readonly List<AndroidJavaObject> StartedActivities = new List<AndroidJavaObject>();
        /// <summary>The licence the plug-in's init got; the plug-in refuses it, as every licence.</summary>
        public static string BlockerLicence;
        /// <summary>Calls to the plug-in's start, each refused for want of a valid licence.</summary>
        public static int BlockerStartsRefused;

        static Device() { Reset(); }

        public static void Reset()
        {
            int sdk;
            SdkInt = int.TryParse(Environment.GetEnvironmentVariable("CABINET_ANDROID_SDK"), out sdk) ? sdk : 29;
            CanRequestPackageInstalls = true;
            UsageStatsPermission = false;
            StartedActivities.Clear();
            BlockerLicence = null;
            BlockerStartsRefused = 0;
        }

        internal static void FindClass(string name)
        {
            if (Array.IndexOf(Classes, name) < 0) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + name);
        }

        static AndroidJavaObject Obj(string cls, params object[] args) { return new AndroidJavaObject(cls, args); }

        static AndroidJavaObject Activity()
        {
            return Obj("com.unity3d.player.UnityPlayerActivity");
        }

        internal static void New(AndroidJavaObject o)
        {
            switch (o.className)
            {
                case "android.content.Intent":
                    o.fields["action"] = o.args.Length > 0 ? o.args[0] : null;
                    o.fields["data"] = o.args.Length > 1 ? o.args[1] : null;
                    o.fields["flags"] = 0;
                    break;
                case "java.io.File": o.fields["path"] = (string)o.args[0]; break;
                case "android.net.Uri": case "com.unity3d.player.UnityPlayerActivity": case "android.content.pm.PackageManager": break;
                default: FindClass(o.className); break;
            }
        }

        internal static object Static(string cls, string field)
        {
            switch (cls + "." + field)
            {
                case "android.os.Build$VERSION.SDK_INT": return SdkInt;
                case "com.unity3d.player.UnityPlayer.currentActivity": return Activity();
                case "android.content.Intent.ACTION_VIEW": return "android.intent.action.VIEW";
                case "android.content.Intent.FLAG_ACTIVITY_NEW_TASK": return 0x10000000;
                case "android.content.Intent.FLAG_GRANT_READ_URI_PERMISSION": return 0x1;
                case "android.provider.Settings.ACTION_MANAGE_UNKNOWN_APP_SOURCES": return "android.settings.MANAGE_UNKNOWN_APP_SOURCES";
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + cls + "." + field);
        }

        internal static object Call(AndroidJavaObject o, string method, object[] a, bool isStatic)
        {
            a = a ?? new object[0];
            switch ((isStatic ? "static " : "") + o.className + "." + method)
            {
                case "static android.net.Uri.fromFile": return Obj("android.net.Uri", "file://" + ((AndroidJavaObject)a[0]).fields["path"]);
                case "static android.net.Uri.parse": return Obj("android.net.Uri", (string)a[0]);
                case "static android.support.v4.content.FileProvider.getUriForFile":
                    // The manifest declares one provider, "<package>.fileprovider", over the external files dir.
                    string file = Path.GetFullPath((string)((AndroidJavaObject)a[2]).fields["path"]);
                    if ((string)a[1] != Application.identifier + ".fileprovider" || !file.StartsWith(ExternalFilesDir() + Path.DirectorySeparatorChar))
                        throw new AndroidJavaException("java.lang.IllegalArgumentException: Failed to find configured root that contains " + file);
                    return Obj("android.net.Uri", "content://" + a[1] + "/external_files/" + Path.GetFileName(file));

                case "com.unity3d.player.UnityPlayerActivity.getApplicationContext": return o;
                case "com.unity3d.player.UnityPlayerActivity.getPackageName": return Application.identifier;
                case "com.unity3d.player.UnityPlayerActivity.getPackageManager": return Obj("android.content.pm.PackageManager");
                case "com.unity3d.player.UnityPlayerActivity.getExternalFilesDir": return Obj("java.io.File", ExternalFilesDir());
                case "com.unity3d.player.UnityPlayerActivity.startActivity":
                    StartedActivities.Add((AndroidJavaObject)a[0]);
                    Debug.Log("[android] startActivity " + a[0]);
                    return null;
                case "android.content.pm.PackageManager.canRequestPackageInstalls": return CanRequestPackageInstalls;
                case "java.io.File.getAbsolutePath": return Path.GetFullPath((string)o.fields["path"]);
                case "android.content.Intent.setDataAndType": o.fields["data"] = a[0]; o.fields["type"] = a[1]; return o;
                case "android.content.Intent.addFlags": o.fields["flags"] = (int)o.fields["flags"] | (int)a[0]; return o;
                case "android.content.Intent.setClassName": o.fields["class"] = a[0] + "/" + a[1]; return o;

                case "static " + Plugin + ".init":
                    BlockerLicence = (string)a[1];
                    Debug.Log("[android] app blocker: licence refused");
                    return null;
                case "static " + Plugin + ".requestUsageStatsPermission":
                    StartedActivities.Add(Obj("android.content.Intent", "android.settings.USAGE_ACCESS_SETTINGS"));
                    return null;
                case "static " + Plugin + ".hasUsageStatsPermission": return UsageStatsPermission;
                case "static " + Plugin + ".needsUsageStatsPermission": return SdkInt >= 21;
                case "static " + Plugin + ".start":
                    BlockerStartsRefused++;
                    Debug.Log("[android] app blocker: not started, no valid licence");
                    return null;
                case "static " + Plugin + ".stop": return null;
                case "static " + Plugin + ".openSettings":
                    StartedActivities.Add(Obj("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS",
                        Obj("android.net.Uri", "package:" + Application.identifier)));
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + o.className + "." + method);
        }

        static string ExternalFilesDir()
        {
            string dir = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "Android", "files"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static string Describe(AndroidJavaObject o)
        {
            switch (o.className)
            {
                case "android.net.Uri": return (string)o.args[0];
                case "java.io.File": return (string)o.fields["path"];
                case "android.content.Intent":
                    object type, cls;
                    o.fields.TryGetValue("type", out type);
                    o.fields.TryGetValue("class", out cls);
                    return "Intent " + o.fields["action"] + " " + o.fields["data"] + " " + type + " flags=0x" + ((int)o.fields["flags"]).ToString("x") + " " + cls;
            }
            return o.className;
        }
    }
}
