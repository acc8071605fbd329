/*
 * Drives an NGUI TweenAlpha from Lua by handle. Lua can set its range and duration, hook a
 * callback for the end, and play it forward, in reverse or from the start.
 */
using UnityEngine;

namespace WelveZo
{
    public class TweenAlphaTolua : ComponentToLua<TweenAlpha> {
        /// <summary>
        /// The three floats are packed into one Vector3: x is from, y is to and z is duration, so
        /// (0, 1, 0.5) fades from 0 to 1 in half a second.
        /// </summary>
        public static void SetFromAndToAndTime(int comHandle, Vector3 ftt) {
            TweenAlpha comObj = GetCom(comHandle);

            comObj.from = ftt.x;
            comObj.to = ftt.y;
            comObj.duration = ftt.z;
        }

        public static void OnFinished(int comHandle, LuaInterface.LuaFunction fuc) {
            TweenAlpha comObj = GetCom(comHandle);

            EventDelegate ed = new EventDelegate(delegate () {
                fuc.Call();
            });

            // SetOnFinished replaces any finish handlers already set, so only the latest Lua
            // function is called.
            comObj.SetOnFinished(ed);
        }

        public static void PlayForward(int comHandle) {
            TweenAlpha comObj = GetCom(comHandle);
            comObj.PlayForward();
        }

        public static void PlayForwardReset(int comHandle) {
            TweenAlpha comObj = GetCom(comHandle);

            // Resetting first makes the tween start again at from, instead of resuming from where
            // it stopped.
            comObj.ResetToBeginning();
            comObj.PlayForward();
        }

        public static void PlayReverse(int comHandle) {
            TweenAlpha comObj = GetCom(comHandle);
            comObj.PlayReverse();
        }
    }
}
