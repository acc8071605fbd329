/*
 * Calls static methods of one Android Java class for a unique device ID, a UUID and the battery
 * level, creating that class handle on first use and reusing it for every later call.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    public static class DeviceTool
    {
        private static AndroidJavaClass deviceToolClass;
        /// <summary>
        /// 获取设备唯一ID
        /// </summary>
        /// <returns></returns>
        public static string GetUniqueID()
        {
            AndroidJavaClass toolClas = GetDeviceTool();
            return toolClas.CallStatic<String>("getUniqueID");
        }
        /// <summary>
        /// 获取UUID
        /// </summary>
        /// <returns></returns>
        public static string GetUUID()
        {
            AndroidJavaClass toolClas = GetDeviceTool();
            return toolClas.CallStatic<String>("getUUID");
        }
        /// <summary>
        /// 获取电池电量
        /// </summary>
        /// <returns></returns>
        public static int GetBatteryLevel()
        {
            AndroidJavaClass toolClas = GetDeviceTool();
            // Returns the Java method's int unchanged; no range is enforced here.
            return toolClas.CallStatic<int>("getBatteryLevel");
        }

        /// <summary>
        /// 获取AndroidDeviceTool类
        /// </summary>
        /// <returns></returns>
        private static AndroidJavaClass GetDeviceTool()
        {
            // Created lazily and cached in a static field, so the Java class is looked up once per
            // run.
            if (deviceToolClass == null)
                deviceToolClass = new AndroidJavaClass("com.nirvana.nativeaccess.DeviceTool");
            return deviceToolClass;
        }
    }
}
