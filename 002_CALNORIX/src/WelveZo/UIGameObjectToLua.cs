/*
 * Sets the look and input state of a button object, and reads touch position and screen size for
 * Lua. Each public button method is a preset that calls SetBtnEnable with its own mix of four
 * switches: the button's own sprite, its BoxCollider, the labels on its direct children, and the
 * sprites and textures on its direct children. Enabled parts are tinted white and disabled ones
 * black, and labels go through a SetLabelColorHelper that is added on first use. The touch
 * position is turned into an offset from the screen center, and the screen size is scaled by
 * PanelManager.
 */
using UnityEngine;

namespace WelveZo
{
    public class UIGameObjectToLua
    {
        //四种需求类型
        public static void SetButtonEnabled(int handle, int enable)  //不置灰,文字,按钮,子物体到碰撞体
        {
            // Changes the labels, the button's own sprite and the collider; child sprites stay as
            // they are.
            SetBtnEnable(handle, enable, true, true, false, true);
        }
        public static void SetButtonEnabledNoGray(int handle, int enable)    //置灰,文字不置灰,按钮,子物体不变,视控制需要
        {
            // Only the collider is switched, with no color changes at all.
            SetBtnEnable(handle, enable, false, false, false, true);
        }
        public static void SetButtonEnabledAllGray(int handle, int enable)   //置灰,文字,按钮,子物体会变,视控制需要
        {
            // Changes the button's own sprite, the child sprites and textures, and the collider;
            // labels stay as they are.
            SetBtnEnable(handle, enable, false, true, true, true);
        }
        public static void SetButtonEnabledSimple(int handle, int enable)    //置灰,按钮颜色变化,碰撞体
        {
            // Only the button's own sprite color changes, and the collider stays enabled.
            SetBtnEnable(handle, enable, false, true, false, false);
        }

        /// <summary>
        /// 设置文字跟碰撞体跟着text变化，其他保持不变（蓝色按钮）
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="enable"></param>
        public static void SetButtonEnabledLaAndSp(int handle, int enable)    //置灰,按钮颜色变化,子物体到碰撞体
        {
            // Changes the labels, the button's own sprite and the child sprites, but leaves the
            // collider on, so the button still takes clicks.
            SetBtnEnable(handle, enable, true, true, true, false);
        }

        public static void SetButtonEnabledSpOnly(int handle, int enable)    //置灰,按钮颜色变化,子物体到碰撞体
        {
            // The button's own sprite and the child sprites or textures change; labels and the
            // collider are left alone.
            SetBtnEnable(handle, enable, false, true, true, false);
        }

        private static void SetBtnEnable(int handle, int enable, bool setLabel, bool setBtnSprite, bool setChildSprite, bool setBoxCollider)
        {
           
            // Any nonzero enable counts as enabled.
            bool isenable = ToLuaAccelerator.intToBool(enable);

            GameObject tarObj = LuaObjectPool.singleton().GetGameObject(handle);

            if (setBtnSprite)    //置灰按钮颜色
            {
                UISprite uisp = tarObj.GetComponent<UISprite>();

                if (uisp != null)
                {
                    // White shows the sprite's own colors, and black is used for the disabled
                    // look.
                    uisp.color = (isenable ? Color.white : Color.black);
                }
            }

            if (setBoxCollider)   //关掉碰撞体
            {
                BoxCollider boxover = tarObj.GetComponent<BoxCollider>();

                if (boxover != null)
                {
                    // Disabling the collider stops the button from receiving touches; objects
                    // without a collider are skipped.
                    boxover.enabled = isenable;
                }
            }

            if (setLabel || setChildSprite)
            {
                // Only direct children are visited, so grandchildren keep their color.
                for (int i = 0; i < tarObj.transform.childCount; i++)
                {
                    if (setLabel)  //置灰文本
                    {
                        UILabel childUILabel = tarObj.transform.GetChild(i).GetComponent<UILabel>();

                        if (childUILabel != null)
                        {
                            SetLabelColorHelper scp = tarObj.transform.GetChild(i).GetComponent<SetLabelColorHelper>();


                            if (scp == null)
                            {
                                // The helper is added only once and is reused on later calls.
                                scp = tarObj.transform.GetChild(i).gameObject.AddComponent<SetLabelColorHelper>();
                            }

                            // GetSelfEffectColor runs on every call, before the normal or disabled
                            // color is applied.
                            scp.GetSelfEffectColor();

                            if (isenable)
                            {
                                scp.ChangeEffectColorToNormal();
                            }
                            else
                            {
                                scp.ChangeEffectColorToGary();
                            }
                        }
                    }

                    if (setChildSprite) //置灰子物体
                    {
                        UISprite childUISprite = tarObj.transform.GetChild(i).GetComponent<UISprite>();
                        if (childUISprite != null)
                        {
                            childUISprite.color = (isenable ? Color.white : Color.black);
                        }

                        {
                            // A child with a UITexture is tinted the same way as one with a
                            // UISprite, and a child that has both gets both tinted.
                            UITexture bakImg = tarObj.transform.GetChild(i).GetComponent<UITexture>();
                            if (bakImg != null)
                            {
                                bakImg.color = isenable ? Color.white : Color.black;
                            }
                        }
                    }
                }
            }
        }

        //返回世界坐标中点击空间的坐标
        public static Vector2 GetTouchPoint() {
            // With no active touch, the center point (0,0) is returned.
            if (UICamera.currentTouch == null) {
                return Vector2.zero;
            }

            Vector3 ret = UICamera.currentTouch.pos;
            // Subtracting half the screen moves the origin to the screen center. On a 1920x1080
            // screen, a touch at (960, 540) gives (0, 0) and a touch at (0, 0) gives (-960, -540).
            // The z part is dropped when the value is returned as a Vector2.
            ret.x -= Screen.width / 2.0f;
            ret.y -= Screen.height / 2.0f;

            return ret;
        }

        public static float GetScreenWigth() {
            float scale = CALNORIX.PanelManager.GetScreenScale();
            // With a width of 1280 and a scale of 1.5, the result is 1920.
            float ret = Screen.width * scale;
            return ret;
        }
        public static float GetScreenHeight() {
            float scale = CALNORIX.PanelManager.GetScreenScale();
            float ret = Screen.height * scale;
            return ret;
        }

        //根据label的大小设置BoxCollider的位置和大小 
        public static void ResetLabelBoxColliderSize(int handle) {
            GameObject tarObj = LuaObjectPool.singleton().GetGameObject(handle);
            BoxCollider uibox = tarObj.GetComponent<BoxCollider>();
            UILabel uilabel = tarObj.GetComponent<UILabel>();

            // Nothing changes unless the object has both a BoxCollider and a UILabel.
            if (uibox == null) {
                return;
            }

            if (uilabel == null) {
                return;
            }


            uibox.center = Vector2.zero;
            // The collider is centered on the object and sized to the label, so a 200x40 label
            // gets a 200x40x0 box.
            uibox.size = new Vector3(uilabel.width, uilabel.height, 0);
        }
    }
}
