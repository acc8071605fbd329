/*
 * Lua bindings for an NGUI UITexture, addressed by handle: texture, alpha, size, UV rect, fill,
 * tint and pivot, plus a factory for a small black texture. UV rects are passed either as four
 * floats or as a whole Rect. The float form fills one shared static Rect before assigning it.
 */
using UnityEngine;

namespace WelveZo
{
    public class UITextureToLua : ComponentToLua<UITexture>
    {
        /// <summary>
        /// Reused by SetUVRect. Rect is a struct, so assigning it to uvRect copies the values, and
        /// later calls do not disturb earlier textures.
        /// </summary>
        static Rect s_UVRect = new Rect();


        //把mainTexture给UITexture
        public static void SetMainTexture(int comHandle, Texture texture)
        {
            UITexture bindcom = GetCom(comHandle);
            // Ignores a handle that resolves to null; the other methods here do not check.
            if (bindcom != null)
            {
                bindcom.mainTexture = texture;
            }


        }
        //获得mainTexture
        public static Texture GetMainTexture(int comHandle)
        {
            UITexture bindcom = GetCom(comHandle);
            return bindcom.mainTexture;
        }

        //创建一张默认全黑的材质
        public static Texture2D CreateMainTexture()
        {
            // A 2x2 texture without mipmaps, with point filtering and clamped wrapping. The four
            // colours fill its pixels, and Apply uploads them to the GPU.
            Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            tex.filterMode = FilterMode.Point;
            tex.wrapMode = TextureWrapMode.Clamp;

            Color[] colors = {
                                Color.black,
                                Color.black,
                                Color.black,
                                Color.black
                             };

            tex.SetPixels(colors);
            tex.Apply();
            return tex;
        }

        public static void SetAlpha(int comHandle, float alpha)
        {
            UITexture bindcom = GetCom(comHandle);
            bindcom.alpha = alpha;
        }

        public static void SetDimensions(int comHandle, Vector2 v2)
        {
            UITexture bindcom = GetCom(comHandle);
            // Fractions are truncated when cast to int.
            bindcom.SetDimensions((int)v2.x, (int)v2.y);
        }
        /// <summary>
        /// 设置uvRect
        /// </summary>
        public static void SetUVRect(int comHandle, float x, float y, float width, float height)
        {
            UITexture bindcom = GetCom(comHandle);
            s_UVRect.Set(x, y, width, height);
            bindcom.uvRect = s_UVRect;

        }
        /// <summary>
        /// Returns the rect's fields through out parameters, so the call yields four numbers.
        /// </summary>
        public static void GetUVRect(int comHandle, out float x, out float y, out float width, out float height)
        {
            UITexture bindcom = GetCom(comHandle);
            Rect rect = bindcom.uvRect;
            x = rect.x;
            y = rect.y;
            width = rect.width;
            height = rect.height;
        }

        
        public static void SetFillAmount(int comHandle, float fillAmount)
        {
            UITexture bindcom = GetCom(comHandle);

            bindcom.fillAmount = fillAmount;

        }

        static public void SetUVRectFull(int comHandle, Rect rect)
        {
            UITexture bindcom = GetCom(comHandle);
            bindcom.uvRect = rect;
            
        }
        static public Rect GetUVRectFull(int comHandle)
        {
            UITexture bindcom = GetCom(comHandle);
            return bindcom.uvRect;
            
        }



        // 设置UITexture变灰方法
        /// <summary>
        /// 设置UITexture变灰
        /// </summary>
        /// <param name="comHandle">Texture的handle</param>
        /// <param name="toGray">1将要变灰；0将要取消变灰</param>
        public static void MakeGray(int comHandle, int toGray)
        {
            UITexture bindcom = GetCom(comHandle);
            bool gray = ToLuaAccelerator.intToBool(toGray);
            Color c = new Color(255f, 255f, 255f, 255f);
            // When toGray converts to true, the colour becomes (0, 0, 0, 255); otherwise every
            // component is 255.
            if (gray)
            {
                c = new Color(0f, 0f, 0f, 255f);
            }
            bindcom.color = c;
        }

        /// <summary>
        /// 设置UITexture的中心点
        /// </summary>
        /// <param name="comHandle">Texture的handle</param>
        /// <param name="type">1.TopLeft;2.Top;3.TopRight;4.Left;5.Center;6.Right;7.BottomLeft;8.Bottom;9.BottomRight</param>
        public static void SetPivot(int comHandle, int type)
        {
            UITexture bindcom = GetCom(comHandle);
            // Converts the 1-based Lua code to the 0-based enum value: 5 becomes 4, Center in the
            // order listed above.
            int pivotType = type - 1;
            bindcom.pivot = (UIWidget.Pivot)pivotType;

        }

        static public Vector2 GetDimensions(int comHandle)
        {
            UITexture bindcom = GetCom(comHandle);
            // Width and height are packed into one Vector2 for Lua.
            Vector2 dimensions = new Vector2(bindcom.width, bindcom.height);
            return dimensions;
        }

    }
}
