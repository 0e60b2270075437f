/*
 * Reports whether the running device is mobile: only a handheld device type returns true, every
 * other type false.
 */
using UnityEngine;

namespace Jaltalor
{
    public class TouchManager : MonoBehaviour
    {
        public static bool IsMobileDevice()
        {
            if (SystemInfo.deviceType == DeviceType.Desktop)
            {
                return false;
            }

            if (SystemInfo.deviceType == DeviceType.Handheld)
            {
                return true;
            }

            return false;
        }
    }
}
