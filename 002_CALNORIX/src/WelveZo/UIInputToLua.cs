/*
 * Reads and writes the text of an NGUI UIInput by handle, and hooks a Lua function to changes in
 * its value.
 */
using UnityEngine;

namespace WelveZo
{
    public class UIInputToLua : ComponentToLua<UIInput> {
        public UIInputToLua()
            : base() {
        }


        public static void SetText(int comHandle, string str) {
            UIInput comObj = GetCom(comHandle);
            if (comObj != null) {
                comObj.value = str;
            }
            else {
                // A missing input is logged together with its handle instead of throwing; in that
                // case GetText returns null.
                Debug.LogError("UIInput::SetText error!!input label is null!!input=" + comHandle);
            }
        }

        public static string GetText(int comHandle) {
            UIInput comObj = GetCom(comHandle);
            if (comObj != null) {
                return comObj.value;
            }
            else {
                Debug.LogError("UIInput::GetText error!!input label is null!!input=" + comHandle);
            }
            return null;
        }
        //添加UIInput值改变的响应
        public static void SetonChange(int comHanle, LuaInterface.LuaFunction func) {
            UIInput comObj = GetCom(comHanle);
            // The Lua function is added to the existing onChange list rather than replacing it,
            // and it runs each time the value changes.
            EventDelegate.Add(comObj.onChange, () => { func.Call(); });
        }

    }
}
