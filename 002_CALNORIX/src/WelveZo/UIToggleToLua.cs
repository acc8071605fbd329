/*
 * Lua access to an NGUI UIToggle by handle, with booleans passed as integers and converted through
 * ToLuaAccelerator.
 */
using UnityEngine;

using LuaInterface;

namespace WelveZo
{
    public class UIToggleToLua : ComponentToLua<UIToggle>
    {
        public static int GetValue(int handle)
        {
            UIToggle bindcom = GetCom(handle);
            return ToLuaAccelerator.boolToInt(bindcom.value);
        }

        public static void SetValue(int handle, int value)
        {
            UIToggle bindcom = GetCom(handle);
            bindcom.value = ToLuaAccelerator.intToBool(value);
        }

        public static void SetStartActive(int handle)
        {
            UIToggle bindcom = GetCom(handle);
            // Only ever sets startsActive to true; nothing here clears it.
            bindcom.startsActive = true;
        }


        public static void SetEnabled(int handle, int enable)
        {
            bool _enable = ToLuaAccelerator.intToBool(enable);
            UIToggle bindcom = GetCom(handle);
            // Enables or disables the toggle component, not its game object.
            bindcom.enabled = _enable;
        }
    }
}
