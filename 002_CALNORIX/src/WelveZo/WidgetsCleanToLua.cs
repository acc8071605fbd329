/*
 * Lets Lua call CleanWidget on a WidgetsClean component found by handle.
 */
using UnityEngine;
using CALNORIX;

namespace WelveZo
{
    public class WidgetsCleanToLua : ComponentToLua<WidgetsClean>
    {

        public static void CleanWidget(int comHandle)
        {
            WidgetsClean widget = GetCom(comHandle);
            widget.CleanWidget();
        }

    }
}
