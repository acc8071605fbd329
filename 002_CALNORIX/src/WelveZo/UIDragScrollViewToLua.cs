/*
 * Points a UIDragScrollView at the UIScrollView on another object; if that object has none,
 * scrollView becomes null.
 */
using UnityEngine;

namespace WelveZo
{
    public class UIDragScrollViewToLua : ComponentToLua<UIDragScrollView> {
        public static void SetScrollView(int comHandle, int objHandle) {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            UIDragScrollView comObj = GetCom(comHandle);
            comObj.scrollView = obj.GetComponent<UIScrollView>();
        }
    }
}
