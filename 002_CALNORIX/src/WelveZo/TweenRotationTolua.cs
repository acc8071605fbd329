/*
 * Lets Lua drive an NGUI TweenRotation by handle. Lua can set the from and to angles, the duration
 * and the delay, hook a Lua function for the end, and play the tween forward or in reverse.
 */
using UnityEngine;

namespace WelveZo
{
    public class TweenRotationTolua : ComponentToLua<TweenRotation> {

        /// <summary>
        /// from and to are Euler angles in degrees, which is the form TweenRotation takes.
        /// </summary>
        public static void SetFrom(int comHandle, Vector3 vec) {
            TweenRotation comObj = GetCom(comHandle);

            comObj.from = vec;
        }

        public static void SetTo(int comHandle, Vector3 vec) {
            TweenRotation comObj = GetCom(comHandle);

            comObj.to = vec;
        }

        public static void SetTime(int comHandle, float time) {
            TweenRotation comObj = GetCom(comHandle);

            comObj.duration = time;
        }

        public static void OnFinished(int comHandle, LuaInterface.LuaFunction fuc) {
            TweenRotation comObj = GetCom(comHandle);

            EventDelegate ed = new EventDelegate(delegate() {
                fuc.Call();
            });

            // Only the latest Lua function stays attached, because SetOnFinished replaces earlier
            // handlers.
            comObj.SetOnFinished(ed);
        }

        public static void SetDelay(int comHandle, float time) {
            TweenRotation comObj = GetCom(comHandle);

            comObj.delay = time;
        }

        public static void PlayForward(int comHandle) {
            TweenRotation comObj = GetCom(comHandle);
            comObj.PlayForward();
        }

        public static void PlayReverse(int comHandle) {
            TweenRotation comObj = GetCom(comHandle);
            comObj.PlayReverse();
        }
    }
}
