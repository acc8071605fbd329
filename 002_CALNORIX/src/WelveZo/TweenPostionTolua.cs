/*
 * Bridges an NGUI TweenPosition to Lua by handle. Lua sets the from and to positions, the duration
 * and the delay, then plays the tween forward or in reverse, or restarts it with PlayForwardReset.
 * A Lua function can be hooked to run when the tween finishes. The tween's progress can be read or
 * forced through its tween factor, and its style and time-scale handling can be set from plain
 * ints.
 */
using UnityEngine;

namespace WelveZo
{
    public class TweenPostionTolua : ComponentToLua<TweenPosition> {

        public static void SetFrom(int comHandle, Vector3 vec) {
            TweenPosition comObj = GetCom(comHandle);

            comObj.from = vec;
        }

        public static void SetTo(int comHandle, Vector3 vec) {
            TweenPosition comObj = GetCom(comHandle);

            comObj.to = vec;
        }

        public static void SetTime(int comHandle, float time) {
            TweenPosition comObj = GetCom(comHandle);

            comObj.duration = time;
        }

        public static void OnFinished(int comHandle, LuaInterface.LuaFunction fuc) {
            TweenPosition comObj = GetCom(comHandle);

            EventDelegate ed = new EventDelegate(delegate () {
                fuc.Call();
            });

            // Each call replaces the previous finish handler, because SetOnFinished clears the
            // list before adding the new one.
            comObj.SetOnFinished(ed);
        }

        public static void SetDelay(int comHandle, float time) {
            TweenPosition comObj = GetCom(comHandle);

            comObj.delay = time;
        }

        public static void PlayReverse(int comHandle) {
            TweenPosition comObj = GetCom(comHandle);
            comObj.PlayReverse();
        }

        public static void PlayForward(int comHandle) {
            TweenPosition comObj = GetCom(comHandle);
            comObj.PlayForward();
        }

        public static void PlayForwardReset(int comHandle) {
            TweenPosition comObj = GetCom(comHandle);

            // ResetToBeginning runs first so the move restarts at from; PlayForward alone would
            // resume from the current factor.
            comObj.ResetToBeginning();
            comObj.PlayForward();
        }

        public static float GetDuration(int comHandle) {
            TweenPosition comObj = GetCom(comHandle);
            return (comObj.duration);
        }

        public static void SetTweenFactor(int comHandle,float rate) {
            TweenPosition comObj = GetCom(comHandle);
            // rate is the tween's progress, 0 at from and 1 at to. With from (0,0,0), to (100,0,0)
            // and a linear curve, a rate of 0.5 puts the object at x 50.
            comObj.SetTweenFactor(rate);
        }

        public static float GetTweenFactor(int comHandle) {
            TweenPosition comObj = GetCom(comHandle);
            return (comObj.tweenFactor);
        }

        public static float GetAmountPerDelta(int comHandle) {
            TweenPosition comObj = GetCom(comHandle);
            return (comObj.amountPerDelta);
        }

        public static void SetPositionStyle(int comHandle, int style) {
            TweenPosition comObj = GetCom(comHandle);
            // The int is cast straight to UITweener.Style with no check, so it must follow the
            // enum's order: 0 is Once, 1 is Loop and 2 is PingPong.
            comObj.style = (UITweener.Style)style;
        }

        public static void SetIsTimeScale(int comHandle, int enable) {
            // A nonzero enable sets ignoreTimeScale, so the tween runs on real time and keeps
            // moving when Time.timeScale is 0.
            bool isIngoreTime = ToLuaAccelerator.intToBool(enable);
            TweenPosition comObj = GetCom(comHandle);
            comObj.ignoreTimeScale = isIngoreTime;
        }
    }
}
