/*
 * Reads and sets a UISlider's value from Lua by handle and registers Lua change callbacks.
 */
using UnityEngine;
using LuaInterface;

namespace WelveZo
{
    public class UISliderToLua : ComponentToLua<UISlider>
    {

        public static float GetValue(int comHandle)
        {
            UISlider bindcom = GetCom(comHandle);
            return bindcom.value;
        }

        public static void SetValue(int comHandle, float value)
        {
            UISlider bindcom = GetCom(comHandle);
            bindcom.value = value;
        }
        public static void OnChange(int comHandle, LuaFunction fuc)
        {
            UISlider bindcom = GetCom(comHandle);
            EventDelegate.Callback callback = delegate() 
            {
                fuc.Call();
            };

            EventDelegate ev = new EventDelegate(callback);
            // Added to onChange rather than replacing it, so each call registers one more
            // callback, and repeated calls run the Lua function several times per change.
            bindcom.onChange.Add(ev);
        }


    }
}
