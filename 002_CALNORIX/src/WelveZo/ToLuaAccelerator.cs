/*
 * Shared helpers for the Lua bridges: the 0 handle that means no object, conversions between bool
 * and int for Lua, and error logging through the Lua function logError.
 */
using UnityEngine;
using LuaInterface;

namespace WelveZo
{
	static class ToLuaAccelerator {
        public static readonly int NULL = 0;

        public static int boolToInt(this bool b) {
            return (b==true?1:0);
        }
        public static bool intToBool(this int i) {
            // Any nonzero value counts as true, so 1, 2 and -1 all give true.
            return (i==0?false:true);
        }

        public static void LogError(string str) {
            CALNORIX.LuaManager.Singleton().CallFunction(@"logError", str);
        }
    }
}
