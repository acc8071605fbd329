/*
 * Lua-facing wrappers around an EffectControl component. Each method takes an int handle, which
 * the inherited GetCom resolves to the component before reading, writing or calling it. Booleans
 * cross the boundary as ints through boolToInt and intToBool, so Lua reads and writes flags as
 * numbers. Play, Pause, Resume, Stop and Reset forward directly to the component. The fadeout and
 * finish events are bridged by wrapping a Lua function in a System.Action, which is returned to
 * the caller for later removal.
 */
using UnityEngine;
using LuaInterface;
using WelveZo;
using Nirvana;

namespace CALNORIX
{
    public class EffectControlToLua : ComponentToLua<EffectControl>
    {
        public static float GetDuration(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            return effectControl.Duration;
        }

        public static float GetFadeout(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            return effectControl.Fadeout;
        }

        /// <summary>
        /// Flags are reported as ints rather than bools, using whatever mapping boolToInt produces.
        /// SetIsLooping reverses that mapping with intToBool.
        /// </summary>
        public static int GetIsLooping(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            return effectControl.IsLooping.boolToInt();
        }

        public static void SetIsLooping(int handle, int flag)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.IsLooping = flag.intToBool();
        }

        public static int GetIsPaused(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            return effectControl.IsPaused.boolToInt();
        }

        public static int GetIsStopped(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            return effectControl.IsStopped.boolToInt();
        }

        public static float GetPlaybackSpeed(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            return effectControl.PlaybackSpeed;
        }

        /// <summary>
        /// The value is assigned straight to PlaybackSpeed with no clamping here, so any range rule
        /// belongs to EffectControl.
        /// </summary>
        public static void SetPlaybackSpeed(int handle, float spped)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.PlaybackSpeed = spped;
        }

        public static void EstimateDuration(int handle)
        {
            EffectControl effectControl = GetCom(handle);
        }

        public static void Pause(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.Pause();
        }

        public static void Play(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.Play();
        }

        public static void Reset(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.Reset();
        }

        public static void Resume(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.Resume();
        }

        public static void Simulate(int handle, float time)
        {
            EffectControl effectControl = GetCom(handle);
        }

        public static void SimulateDelta(int handle, float time, float deltaTime)
        {
            EffectControl effectControl = GetCom(handle);
        }

        public static void SimulateInit(int handle)
        {
            EffectControl effectControl = GetCom(handle);
        }

        public static void SimulateStart(int handle)
        {
            EffectControl effectControl = GetCom(handle);
        }

        public static void Stop(int handle)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.Stop();
        }

        /// <summary>
        /// The returned Action is the only handle to this subscription. RemoveFadeoutEvent must
        /// receive this same instance, because a fresh wrapper around the same Lua function is a
        /// different delegate and would not unsubscribe anything. While subscribed, the closure
        /// keeps func referenced.
        /// </summary>
        public static System.Action AddFadeoutEvent(int handle, LuaFunction func)
        {
            EffectControl effectControl = GetCom(handle);
            System.Action ac = delegate ()
            {
                func.Call();
            };
            effectControl.FadeoutEvent += ac;
            return ac;
        }

        /// <summary>
        /// If the Action was never added, or was added to FinishEvent instead, FadeoutEvent is left
        /// unchanged, as C# delegate removal does.
        /// </summary>
        public static void RemoveFadeoutEvent(int handle, System.Action ac)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.FadeoutEvent -= ac;
        }

        /// <summary>
        /// Works like AddFadeoutEvent but on FinishEvent. Keep the returned Action to pass to
        /// RemoveFinishEvent.
        /// </summary>
        public static System.Action AddFinishEvent(int handle, LuaFunction func)
        {
            EffectControl effectControl = GetCom(handle);
            System.Action ac = delegate ()
            {
                func.Call();
            };
            effectControl.FinishEvent += ac;
            return ac;
        }

        public static void RemoveFinishEvent(int handle, System.Action ac)
        {
            EffectControl effectControl = GetCom(handle);
            effectControl.FinishEvent -= ac;
        }
    }
}
