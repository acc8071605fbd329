/*
 * Mirrors the alpha wrapper for a DoTweenPosition component. Each call resolves the integer handle
 * with GetCom, then either sets a field (animTime, isAutoKill or isStartPause) or forwards Play,
 * ReStart, PlayForward, Kill or the completion callback. Lua flags count as true only when they
 * equal 1.
 */
using UnityEngine;
using LuaInterface;
using WelveZo;

namespace CALNORIX
{
    /// <summary>
    /// DoTweenPosition 公共静态方法 输出封装类
    /// </summary>
    public class DoTweenPositionToLua : ComponentToLua<DoTweenPosition>
    {
        /// <summary>
        /// 设置动画时间
        /// </summary>
        /// <param name="comHandle">组件Handle</param>
        /// <param name="time">动画时间</param>
        public static void SetTime(int comHandle, float time)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            // Only animTime is written and nothing is restarted, so the value takes effect
            // whenever DoTweenPosition next reads it.
            com.animTime = time;
        }
        public static void Play(int comHandle)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            com.Play();
        }
        public static void ReStart(int comHandle)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            com.ReStart();
        }
        /// <summary>
        /// 播放完毕是否销毁v
        /// </summary>
        /// <param name="comHandle"></param>
        /// <param name="isKill">1销毁 0不销毁</param>
        public static void SetIsAutoKill(int comHandle, int isKill)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            // Any isKill other than 1, including 2 or -1, turns auto kill off.
            com.isAutoKill = isKill == 1 ? true : false;
        }
        /// <summary>
        /// 设置播放完毕回调
        /// </summary>
        /// <param name="comHandle"></param>
        /// <param name="func"></param>
        public static void SetCompleteCallBack(int comHandle, LuaFunction func)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            com.SetCompleteCallBack(func);
        }
        public static void PlayForward(int comHandle)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            com.PlayForward();
        }

        public static void SetPause(int comHandle, int isPause)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            // This only stores the flag in isStartPause and calls nothing, so this method does not
            // pause a tween that is already running.
            com.isStartPause = isPause == 1 ? true : false;
        }
        /// <summary>
        /// 销毁当前动画 isFinish标记是否马上完成
        /// </summary>
        /// <param name="comHandle"></param>
        /// <param name="isFinish"></param>
        public static void Kill(int comHandle, int isFinish)
        {
            DoTweenPosition com = DoTweenPositionToLua.GetCom(comHandle);
            // An isFinish of 1 reaches Kill as true; every other value becomes false.
            com.Kill(isFinish == 1 ? true : false);
        }
    }
}
