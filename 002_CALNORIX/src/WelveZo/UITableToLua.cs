/*
 * Lets Lua lay out an NGUI UITable by handle and measure the height of its contents.
 */
using UnityEngine;

namespace WelveZo
{
    public class UITableToLua : ComponentToLua<UITable>
    {

        public static void Reposition(int comHandle)
        {
            UITable table = GetCom(comHandle);
            table.Reposition();
            // Lays the table out now and also flags it to lay out again on its own update.
            table.repositionNow = true;
        }

        public static float GetHeight(int comHandle)
        {
            UITable table = GetCom(comHandle);
            // Height of the bounds of all widgets under the table, measured relative to the table.
            return NGUIMath.CalculateRelativeWidgetBounds(table.transform).size.y;
        }
    }
}
