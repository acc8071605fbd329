/*
 * Gives Lua control of an NGUI TweenScale by handle: its start and end scale, duration and delay,
 * a finish callback, and playing forward, in reverse or from the beginning.
 */
using UnityEngine;

namespace WelveZo
{
    public class TweenScaleTolua : ComponentToLua<TweenScale> {

        /// <summary>
        /// from and to are local scales, so going from (1,1,1) to (2,2,2) doubles the object's size
        /// over the duration.
        /// </summary>
        public static void SetFrom(int comHandle, Vector3 vec) {
            TweenScale comObj = GetCom(comHandle);

            comObj.from = vec;
        }

        public static void SetTo(int comHandle, Vector3 vec) {
            TweenScale comObj = GetCom(comHandle);

            comObj.to = vec;
        }

        public static void SetTime(int comHandle, float time) {
            TweenScale comObj = GetCom(comHandle);

            comObj.duration = time;
        }

        public static void OnFinished(int comHandle, LuaInterface.LuaFunction fuc) {
            TweenScale comObj = GetCom(comHandle);

            EventDelegate ed = new EventDelegate(delegate () {
                fuc.Call();
            });

            // Setting a new finish function drops the one set before it.
            comObj.SetOnFinished(ed);
        }

        public static void SetDelay(int comHandle, float time) {
            TweenScale comObj = GetCom(comHandle);

            comObj.delay = time;
        }

        public static void PlayReverse(int comHandle) {
            TweenScale comObj = GetCom(comHandle);
            comObj.PlayReverse();
        }

        public static void PlayForward(int comHandle) {
            TweenScale comObj = GetCom(comHandle);
            comObj.PlayForward();
        }
        /// <summary>
        /// 从头开始播放uitween
        /// </summary>
        /// <param name="comHandle"></param>
        public static void PlayForwardReset(int comHandle) {
            // The reset comes before the play, so a tween that already ran starts again at from
            // instead of staying at its end.
            TweenScale comObj = GetCom(comHandle);
            comObj.ResetToBeginning();
            comObj.PlayForward();
        }
    }
}
