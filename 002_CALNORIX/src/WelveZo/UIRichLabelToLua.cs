/*
 * Lets Lua drive a UIRichLabel by integer handle. Each method resolves the component with GetCom
 * and forwards the call. PushBackElement also resolves the widget to add from a second handle
 * through LuaObjectPool.
 */
using UnityEngine;
using LuaInterface;

namespace WelveZo
{
    public class UIRichLabelToLua : ComponentToLua<UIRichLabel>
    {

        public static void ClearElement(int comHandle)
        {
            UIRichLabel bindcom = GetCom(comHandle);
            bindcom.ClearElement();
        }

        static void PushBackLabel(int comHandle,string text,Color color,int size)
        {
            UIRichLabel bindcom = GetCom(comHandle);
            bindcom.PushBackLabel(text, color, size);
        }

        public static void PushBackElement(int comHandle, int addComHandle)
        {
            UIRichLabel bindcom = GetCom(comHandle);
            UIWidget widget = LuaObjectPool.singleton().GetComponent(addComHandle) as UIWidget;
            bindcom.PushBackElement(widget);
        }


    }

}
