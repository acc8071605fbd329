/*
 * Lua bindings for any NGUI UIWidget by handle: depth, width, height, size, alpha and anchors.
 * Anchor targets come from a second handle, resolved to a GameObject through LuaObjectPool.
 */
using UnityEngine;
using LuaInterface;


namespace WelveZo
{
    public class UIWidgetToLua : ComponentToLua<UIWidget>
    {


        public static void SetDepth(int comHandle, int depth)
        {
            UIWidget bindcom = GetCom(comHandle);
            // A higher depth draws on top within the same panel.
            bindcom.depth = depth;
        }

        public static int GetDepth(int comHandle)
        {
            UIWidget bindcom = GetCom(comHandle);
            return bindcom.depth;
        }

        public static void SetWidth(int comHandle, int width)
        {
            UIWidget bindcom = GetCom(comHandle);
            bindcom.width = width;
        }

        public static int GetWidth(int comHandle)
        {
            UIWidget bindcom = GetCom(comHandle);
            return bindcom.width;
        }

        public static void SetHeight(int comHandle, int height)
        {
            UIWidget bindcom = GetCom(comHandle);
            bindcom.height = height;
        }

        public static int GetHeight(int comHandle)
        {
            UIWidget bindcom = GetCom(comHandle);
            return bindcom.height;
        }


        public static void SetSize(int comHandle, Vector2 size)
        {
            UIWidget bindcom = GetCom(comHandle);
            // Casts truncate: (100.9, 50.2) gives 100 by 50.
            bindcom.width = (int)size.x;
            bindcom.height = (int)size.y;
        }

        public static Vector2 GetSize(int comHandle)
        {
            // The integer width and height are placed in a Vector2 for Lua.
            Vector2 size = new Vector2();
            UIWidget bindcom = GetCom(comHandle);
            size.x = bindcom.width;
            size.y = bindcom.height;
            return size;
        }




        public static void SetAlpha(int comHandle, float alpha)
        {
            UIWidget bindcom = GetCom(comHandle);
            bindcom.alpha = alpha;
        }

        public static void SetAnchor(int comHandle, int handle)
        {
            GameObject anchor = LuaObjectPool.singleton().GetGameObject(handle);
            UIWidget bindcom = GetCom(comHandle);
            // Uses the SetAnchor overload that takes only the target, with no side offsets passed.
            bindcom.SetAnchor(anchor);
        }


        public static void SetAnchorWithData(int comHandle, int handle, int left, int bottom, int right, int top)
        {
            GameObject anchor = LuaObjectPool.singleton().GetGameObject(handle);
            UIWidget bindcom = GetCom(comHandle);
            // Side offsets are passed in the order left, bottom, right, top.
            bindcom.SetAnchor(anchor, left, bottom, right, top);
        }


        public static void SetSingleAnchor(int comHandle, int handle, int dir, float relative, float absolute)
        {
            GameObject anchor = LuaObjectPool.singleton().GetGameObject(handle);
            UIWidget bindcom = GetCom(comHandle);
            // Codes are 1 left, 2 right, 3 bottom and 4 top, an order unlike SetAnchorWithData's.
            // Any other code changes nothing, though the anchor object is still looked up first.
            switch (dir)
            {
                case 1:
                    bindcom.leftAnchor.Set(anchor.transform, relative, absolute);
                    break;
                case 2:
                    bindcom.rightAnchor.Set(anchor.transform, relative, absolute);
                    break;
                case 3:
                    bindcom.bottomAnchor.Set(anchor.transform, relative, absolute);
                    break;
                case 4:
                    bindcom.topAnchor.Set(anchor.transform, relative, absolute);
                    break;
            }
        }

    }

}
