// Part of the Unity engine stand-in (not the real engine): host-only additions for the game menu's swipes.
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>host-only: moves the mouse (a swipe is hold Mouse0, move, release).</summary>
        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;
    }
}
