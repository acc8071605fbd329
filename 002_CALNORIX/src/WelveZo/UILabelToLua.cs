/*
 * Exposes an NGUI UILabel's text, color, font size, spacing, width and gradient to Lua by handle.
 * Values pass straight through to the label's own properties, so any side effect such as re-layout
 * comes from UILabel itself. Only SetText checks the label for null.
 */
using UnityEngine;

namespace WelveZo
{
    public class UILabelToLua : ComponentToLua<UILabel> {
        public static void SetText(int comHandle,string str) {
            UILabel comObj = GetCom(comHandle);
            // A handle with no label makes SetText do nothing.
            if (comObj != null) {
                comObj.text = str;
            }
        }

        public static string GetText(int comHandle) {
            UILabel comObj = GetCom(comHandle);

            return comObj.text;
        }

        public static void SetTextAlpha(int comHandle, float alpha) {
            UILabel comObj = GetCom(comHandle);

            // An alpha of 0 is fully clear and 1 is fully shown, so 0.5 draws the text at half
            // opacity.
            comObj.alpha = alpha;
        }

        public static void SetTextColor(int comHandle, Color co) {
            UILabel comObj = GetCom(comHandle);

            comObj.color = co;
        }
        public static Color GetTextColor(int comHandle) {
            UILabel comObj = GetCom(comHandle);

            return comObj.color;
        }

        public static void SetFontSize(int comHandle, int size) {
            UILabel comObj = GetCom(comHandle);

            comObj.fontSize = size;
        }
        public static int GetFontSize(int comHandle) {
            UILabel comObj = GetCom(comHandle);

            return comObj.fontSize;
        }

        public static void SetEffectColor(int comHandle, Color co) {
            UILabel comObj = GetCom(comHandle);
            // The effect color is the one used for the label's shadow or outline effect.
            comObj.effectColor = co;
        }

        public static Color GetEffectColor(int comHandle) {
            UILabel comObj = GetCom(comHandle);

            return comObj.effectColor;
        }
        public static int GetLength(int comHandle) {
            UILabel comObj = GetCom(comHandle);
            // Returns the widget width in pixels, the same value that GetWidth returns.
            return comObj.width;
        }

        /// <summary>
        /// 获取行间距
        /// </summary>
        /// <param name="comHandle"></param>
        /// <returns></returns>
        public static int GetSpacingY(int comHandle) {
            UILabel comObj = GetCom(comHandle);
            return comObj.spacingY;
        }

        /// <summary>
        /// 设置行间距
        /// </summary>
        /// <param name="comHandle"></param>
        /// <param name="spacingY"></param>
        public static void SetSpacingY(int comHandle,int spacingY) {
            UILabel comObj = GetCom(comHandle);
            // spacingY is the number of extra pixels between lines, so 4 adds four pixels after
            // each line.
            comObj.spacingY = spacingY;
        }

        public static void SetSpacingX(int comHandle, int spacingX) {
            UILabel comObj = GetCom(comHandle);
            comObj.spacingX = spacingX;
        }


        public static int GetWidth(int comHandle){
            UILabel comObj = GetCom(comHandle);
            return comObj.width;
        }

        /// <summary>
        /// co1 becomes the top color and co2 the bottom color. The gradient shows only when
        /// nApplyGradient is true, so (white, black, true) fades the glyphs from white at the top
        /// to black at the bottom.
        /// </summary>
        public static void SetGradientColor(int comHandle,Color co1,Color co2,bool nApplyGradient) {
            UILabel comObj = GetCom(comHandle);
            comObj.gradientTop = co1;
            comObj.gradientBottom = co2;
            comObj.applyGradient = nApplyGradient;
        }
    }
}
