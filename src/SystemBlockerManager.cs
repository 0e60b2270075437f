using UnityEngine;

public class SystemBlockerManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector.
    /// </summary>
    [SerializeField] ConfigUI configUI;

    /// <summary>The app blocker plug-in's licence, assigned in the Inspector.</summary>
    [SerializeField] string licence;

    // The blocker is an Android plug-in: start it with the licence, asking for usage access first when needed.
    void Start()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        SystemBlocker.Init(licence);
        if (SystemBlocker.NeedsUsageStatsPermission() && !SystemBlocker.HasUsageStatsPermission())
            SystemBlocker.RequestUsageStatsPermission();
        SystemBlocker.Start();
    }
}
