/*
 * Lua entry points that report fixed values: empty strings for the identifier and version queries,
 * 0 for GetGeneration and false for tracking. Both backup-flag methods accept a path and leave it
 * untouched.
 */
using UnityEngine;
using LuaInterface;

namespace CALNORIX
{
    public static class IOSDeviceToLua
    {
        public static string GetAdvertisingIdentifier()
        {
            return string.Empty;
        }

        public static int GetGeneration()
        {
            return 0;
        }

        public static string GetSystemVersion()
        {
            return string.Empty;
        }

        public static string GetVendorIdentifier()
        {
            return string.Empty;
        }

        public static bool GetAdvertisingTrackingEnabled()
        {
            return false;
        }

        public static void ResetNoBackupFlag(string path)
        {
        }

        public static void SetNoBackupFlag(string path)
        {
        }
    }
}
