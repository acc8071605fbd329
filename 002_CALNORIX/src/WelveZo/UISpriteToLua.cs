/*
 * Exposes a UISprite's name, fill, size, type and depth to Lua by handle. The setters do nothing
 * when the handle resolves to null; the getters read the component directly.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace WelveZo
{
    /// <summary>
    /// UISprite的Lua绑定
    /// </summary>
    public class UISpriteToLua : ComponentToLua<UISprite>
    {
        public static void SetSpriteName(int comHandle, string spriteName)
        {
            UISprite bindcom = GetCom(comHandle);
            if (bindcom != null)
            {
                bindcom.spriteName = spriteName;
            }
        }

        public static string GetSpriteName(int comHandle)
        {
            UISprite bindcom = GetCom(comHandle);
            return bindcom.spriteName;
        }

        static public void SetFillAmount(int comHandle, float fillAmount)
        {
            UISprite bindcom = GetCom(comHandle);
            if (bindcom != null)
            {
                bindcom.fillAmount = fillAmount;
            }
        }

        static public float GetFillAmount(int comHandle)
        {
            UISprite bindcom = GetCom(comHandle);
            return bindcom.fillAmount;
        }

        /// <summary>
        /// Width and height come back as float, though the widget stores integers.
        /// </summary>
        static public float GetSpriteWith(int comHandle)
        {
            UISprite bindcom = GetCom(comHandle);
            return bindcom.width;
        }

        static public float GetSpriteHeight(int comHandle)
        {
            UISprite bindcom = GetCom(comHandle);
            return bindcom.height;
        }

        static public void SetSpriteWidthAndHeight(int comHandle, Vector2 v2)
        {
            UISprite bindcom = GetCom(comHandle);
            if (bindcom != null)
            {
                // Fractions are truncated: (64.8, 32.2) sets 64 by 32.
                bindcom.width = (int)v2.x;
                bindcom.height = (int)v2.y;
            }
        }

        static public void SetSpriteType(int comHandle, int type)
        {
            UISprite sprite = GetCom(comHandle);
            if (sprite != null)
            {
                // The integer is cast directly to UIBasicSprite.Type, so Lua must pass that enum's
                // underlying values.
                sprite.type = (UIBasicSprite.Type)type;
            }
        }

        static public void SetSpriteDepth(int comHandle, int depth)
        {
            UISprite sprite = GetCom(comHandle);
            if (sprite != null)
            {
                sprite.depth = depth;
            }
        }

        static public void SetSpriteWidth(int comHandle, int width)
        {
            UISprite sprite = GetCom(comHandle);
            if (sprite != null)
            {
                // Sets width alone and keeps height, unlike SetSpriteWidthAndHeight.
                sprite.width = width;
            }
        }
    }
}
