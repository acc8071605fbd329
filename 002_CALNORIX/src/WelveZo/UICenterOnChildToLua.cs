/*
 * Lets Lua set the finish callback of a UICenterOnChild and center its scroll view on an object
 * given by handle.
 */
using UnityEngine;

namespace WelveZo
{
    public class UICenterOnChildToLua : ComponentToLua<UICenterOnChild>
    {
        public static void OnFinished(int comHandle, SpringPanel.OnFinished function) {
            UICenterOnChild comObj = GetCom(comHandle);
            // Assigning replaces any earlier callback rather than adding to it.
            comObj.onFinished = function;
        }

        public static void CenterOn(int comHandle, int objHandle) {
            UICenterOnChild comObj = GetCom(comHandle);
            GameObject centerObj = LuaObjectPool.singleton().GetGameObject(objHandle);
            comObj.CenterOn(centerObj.transform);
        }
    }
}
