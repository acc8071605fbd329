/*
 * Forwards crash-reporter setup calls from Lua to BuglyAgent, converting Lua-friendly types on the
 * way.
 */
using UnityEngine;

namespace WelveZo
{
    public class BuglyAgentToLua : MonoBehaviour
    {
        public static void SetUserId(string userId)
        {
            BuglyAgent.SetUserId(userId);
        }

        public static void ConfigDefault(string qudaoId, string version_num, string userType, int android_delay_init_time)
        {
            // The delay arrives from Lua as an int and is widened to the long that ConfigDefault
            // takes.
            BuglyAgent.ConfigDefault(qudaoId, version_num, userType, (long)android_delay_init_time);
        }

        public static void ConfigAutoQuitApplication(int is_auto)
        {
            bool is_auto_bool = ToLuaAccelerator.intToBool(is_auto);
            BuglyAgent.ConfigAutoQuitApplication(is_auto_bool);
        }
    }
}
