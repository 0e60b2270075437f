/*
 * Static wrapper around an Android Java plugin class. Init must run first: it gets the current
 * Unity activity, passes it with the licence to the plugin's init, and stores the class reference.
 * Until then every other method returns without calling the plugin, and the permission queries
 * return false. Once the reference is set, later Init calls do nothing.
 */
using UnityEngine;
using OPS.Obfuscator.Attribute;

[DoNotObfuscateClass]
public static class SystemBlocker
{
    static AndroidJavaClass plugin;

    public static void Init(string licence)
    {
        if (plugin != null)
            return;

        Debug.Log("SystemBlocker - Init");

        AndroidJavaClass plugin1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The plugin's init takes the running activity, read from UnityPlayer's static
        // currentActivity field.
        AndroidJavaObject jo = plugin1.GetStatic<AndroidJavaObject>("currentActivity");

        plugin = new AndroidJavaClass("com.r7developers.unityplugin.Plugin");
        plugin.CallStatic("init", jo, licence);
    }

    public static void RequestUsageStatsPermission()
    {
        if (plugin == null)
            return;

        Debug.Log("SystemBlocker - RequestUsageStatsPermission");

        plugin.CallStatic("requestUsageStatsPermission");
    }

    public static bool HasUsageStatsPermission()
    {
        if (plugin == null)
            return false;

        Debug.Log("SystemBlocker - HasUsageStatsPermission");

        return plugin.CallStatic<bool>("hasUsageStatsPermission");
    }

    public static bool NeedsUsageStatsPermission()
    {
        if (plugin == null)
            return false;

        Debug.Log("SystemBlocker - NeedsUsageStatsPermission");

        return plugin.CallStatic<bool>("needsUsageStatsPermission");
    }

    public static void Start()
    {
        if (plugin == null)
            return;

        // Start and Stop do nothing without usage-stats permission, so calling them before the
        // user grants it has no effect.
        if (!HasUsageStatsPermission())
            return;

        Debug.Log("SystemBlocker - Start");

        plugin.CallStatic("start");
    }

    public static void Stop()
    {
        if (plugin == null)
            return;

        if (!HasUsageStatsPermission())
            return;

        Debug.Log("SystemBlocker - Stop");

        plugin.CallStatic("stop");
    }

    public static void OpenSettings()
    {
        if (plugin == null)
            return;

        Debug.Log("SystemBlocker - OpenSettings");

        plugin.CallStatic("openSettings");
    }
}
