/*
 * Forwards Lua calls to the UIEmotionLabel found by a handle: show the label, add a child object
 * under a mark, and read the last position the label reports.
 */
using UnityEngine;

namespace WelveZo
{
    public class UIEmotionLabelToLua : ComponentToLua<UIEmotionLabel>
    {
        public static void ShowEmotionLabel(int comHandle) {
            UIEmotionLabel comObj = GetCom(comHandle);
            comObj.ShowEmotionLabel();
        }

        public static int AddELabelChild(int comHandle, string childmark, int childhandle) {
            UIEmotionLabel comObj = GetCom(comHandle);
            GameObject child = LuaObjectPool.singleton().GetGameObject(childhandle);
            // The child handle is turned into a GameObject first, and the label's int result goes
            // back to Lua unchanged.
            return comObj.AddELabelChild(childmark, child);
        }

        public static Vector3 GetLastPos(int comHandle) {
            UIEmotionLabel comObj = GetCom(comHandle);
            return comObj.GetLastPos();
        }
    }
}
