// Part of the Unity engine stand-in (not the real engine): resets the static state of the leaf half (for Host.Reset).
namespace UnityEngine
{
    internal static class LeafStatics
    {
        internal static void Reset()
        {
            Random.Reset();
            GUI.Reset();
            GUIUtility.systemCopyBuffer = "";
            SortingLayer.Define();
            Gizmos.color = Color.white;
            EventSystems.EventSystem.ResetAll();
        }
    }
}
