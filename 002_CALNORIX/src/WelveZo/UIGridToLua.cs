/*
 * Lets Lua lay out an NGUI UIGrid by handle: cell size, items per line, arrangement, removing a
 * child and repositioning.
 */
using UnityEngine;

namespace WelveZo
{
    public class UIGridToLua : ComponentToLua<UIGrid> {
        public static void Reposition(int comHandle) {
            UIGrid comObj = GetCom(comHandle);
            comObj.Reposition();
            // Besides the immediate layout, this flags the grid to lay itself out again on its
            // next update.
            comObj.repositionNow = true;
        }

        public static void SetCellWidth(int comHandle, int width) {
            UIGrid comObj = GetCom(comHandle);

            // The width comes in as an int and is stored in the grid's float cellWidth, which
            // GetCellWidth returns as a float.
            comObj.cellWidth=width;
        }

        public static float GetCellWidth(int comHandle) {
            UIGrid comObj = GetCom(comHandle);
            return comObj.cellWidth;
        }

        public static void SetCellHeight(int comHandle, int height) {
            UIGrid comObj = GetCom(comHandle);

            comObj.cellHeight = height;
        }

        public static float GetCellHeight(int comHandle) {
            UIGrid comObj = GetCom(comHandle);
            return comObj.cellHeight;
        }

        public static void SetColumnLimit(int comHandle, int count) {
            UIGrid comObj = GetCom(comHandle);

            // In NGUI a maxPerLine of 0 means no limit; a value of 3 on a horizontal grid gives
            // three columns per row.
            comObj.maxPerLine = count;
        }

        public static void SetArrangement(int comHandle, int type) {
            UIGrid comObj = GetCom(comHandle);
            // 1 selects Vertical and 2 selects Horizontal; any other value leaves the arrangement
            // unchanged.
            if (type == 1) {
                comObj.arrangement = UIGrid.Arrangement.Vertical;
            }
            else if (type == 2) {
                comObj.arrangement = UIGrid.Arrangement.Horizontal;
            }
        }

        public static void RemoveChild(int comHandle, int handle) {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
            UIGrid comObj = GetCom(comHandle);
            comObj.RemoveChild(obj.transform);
        }
    }
}
