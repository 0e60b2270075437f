// Part of the Unity engine stand-in (not the real engine): resets the static state of the types outside the object model (for Host.Reset).
namespace UnityEngine
{
    internal static class StaticState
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
