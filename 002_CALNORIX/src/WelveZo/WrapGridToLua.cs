/*
 * Lua bindings for a WrapGrid by handle: set it up, set its offset and register a Lua function as
 * its move callback.
 */
using UnityEngine;
using LuaInterface;
using CALNORIX;

namespace WelveZo
{
    public class WrapGridToLua : ComponentToLua<WrapGrid>
    {
        public static void InitGrid(int comHandle)
        {
            WrapGrid bindcom = GetCom(comHandle);
            bindcom.InitGrid();
        }

        public static void MoveEvent(int comHandle, LuaFunction func)
        {
            WrapGrid bindcom = GetCom(comHandle);

            // The Lua function is wrapped in a delegate and registered under the key "move".
            bindcom.SetOnMove("move", delegate()
            {
                func.Call();
            });
        }

        public static void SetOffet(int comHandle, float offset)
        {
            WrapGrid bindcom = GetCom(comHandle);
            bindcom.SetOffset(offset);
        }

    }
}
