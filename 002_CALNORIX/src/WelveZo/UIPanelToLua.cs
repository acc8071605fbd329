/*
 * Lets Lua set an NGUI UIPanel's depth, alpha and clip region by handle and read them back. Width
 * and height are written into baseClipRegion, whose x and y are the clip center and whose z and w
 * are its size. The size setters therefore copy the other parts unchanged.
 */
using UnityEngine;

namespace WelveZo
{
    public class UIPanelToLua : ComponentToLua<UIPanel> {

        public static void SetDepth(int comHandle, int depth) {
            UIPanel comObj = GetCom(comHandle);

            // A panel with a higher depth draws above panels with a lower depth.
            comObj.depth = depth;
        }

        public static int GetDepth(int comHandle) {
            UIPanel comObj = GetCom(comHandle);

            return comObj.depth;
        }

        public static void SetClipOffset(int comHandle, Vector2 pos) {
            UIPanel comObj = GetCom(comHandle);
            // clipOffset moves the clipped area without moving the panel; GetClipX and GetClipY
            // read it back.
            comObj.clipOffset = pos;
        }

        public static void SetWidth(int comHandle, int Width) {
            UIPanel comObj = GetCom(comHandle);
            // Only z, the clip width, changes: a region of (0, 0, 400, 300) set to Width 500
            // becomes (0, 0, 500, 300).
            comObj.baseClipRegion = new Vector4(comObj.baseClipRegion.x,comObj.baseClipRegion.y,Width,comObj.baseClipRegion.w);
        }

        public static void SetHeight(int comHandle, int Height) {
            UIPanel comObj = GetCom(comHandle);
            // Only w, the clip height, changes: a region of (0, 0, 400, 300) set to Height 200
            // becomes (0, 0, 400, 200).
            comObj.baseClipRegion = new Vector4(comObj.baseClipRegion.x, comObj.baseClipRegion.y, comObj.baseClipRegion.z, Height);
        }

        public static void SetWidthAndHeight(int comHandle, int Width,int Height) {
            UIPanel comObj = GetCom(comHandle);
            comObj.baseClipRegion = new Vector4(comObj.baseClipRegion.x, comObj.baseClipRegion.y,Width,Height);
        }

        public static float GetWidth(int comHandle) {
            UIPanel comObj = GetCom(comHandle);
            return comObj.width;
        }

        public static float GetHeight(int comHandle) {
            UIPanel comObj = GetCom(comHandle);
            return comObj.height;
        }

        public static void SetAlpha(int comHandle, float alpha) {
            UIPanel comObj = GetCom(comHandle);
            // Panel alpha scales every widget under the panel, so 0.5 halves their opacity.
            comObj.alpha = alpha;
        }

        public static void Refresh(int comHandle) {
            UIPanel comObj = GetCom(comHandle);
            // Refresh rebuilds the panel's draw calls right away, instead of waiting for its next
            // update.
            comObj.Refresh();
        }

        /// <summary>
        /// 获取MASK的Y值
        /// </summary>
        /// <param name="comHandle"></param>
        /// <returns></returns>
        public static float GetClipY(int comHandle) {
            UIPanel comObj = GetCom(comHandle);
            return comObj.clipOffset.y;
        }

        /// <summary>
        /// 获取MASK的X值
        /// </summary>
        /// <param name="comHandle"></param>
        /// <returns></returns>
        public static float GetClipX(int comHandle) {
            UIPanel comObj = GetCom(comHandle);
            return comObj.clipOffset.x;
        }
    }
}
