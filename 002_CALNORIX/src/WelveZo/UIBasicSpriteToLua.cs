/*
 * Changes the look of an NGUI sprite by handle: pixel-perfect sizing and its tint color.
 */
using UnityEngine;

namespace WelveZo
{
    public class UIBasicSpriteToLua : ComponentToLua<UIBasicSprite> {
        public static void MakePixelPerfect(int comHandle) {
            UIBasicSprite SpriteObj = GetCom(comHandle);
            SpriteObj.MakePixelPerfect();
        }

        public static void MakeNormalToGary(int comHandle) {
            UIBasicSprite SpriteObj = GetCom(comHandle);
            // Tints the sprite black. MakeGaryToNormal undoes this by setting white, which shows
            // the sprite's own colors.
            SpriteObj.color = Color.black;
        }

        public static void MakeGaryToNormal(int comHandle) {
            UIBasicSprite SpriteObj = GetCom(comHandle);
            SpriteObj.color = Color.white;
        }

        public static void ChangeBasicSpriteColor(int comHandle, Vector3 v3) {
            UIBasicSprite SpriteObj = GetCom(comHandle);
            // Lua passes channels in the 0 to 255 range, so (255, 128, 0) becomes (1, about 0.5,
            // 0). Alpha is left at 1.
            SpriteObj.color = new Color(v3.x / 255.0f, v3.y / 255.0f, v3.z / 255.0f); 
        }

    }
}
