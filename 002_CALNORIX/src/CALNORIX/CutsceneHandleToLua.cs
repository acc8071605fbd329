/*
 * Exposes a CutsceneHandle component to Lua through static methods that take an integer handle.
 * Each method resolves the handle with GetCom, then forwards a playback call, refreshes actors or
 * manages event subscriptions. Each Add method wraps a LuaFunction in a new CutsceneHandler,
 * subscribes it and returns that delegate. Lua must keep the returned delegate and pass the same
 * instance to the matching Remove method, because a fresh wrapper would not unsubscribe anything.
 * Actor transforms move between Lua and C# as LuaObjectPool handles.
 */
using UnityEngine;
using CinemaDirector;
using WelveZo;

namespace CALNORIX
{
    /// <summary>
    /// CutsceneHandle 公共静态方法 输出封装类
    /// </summary>
    public class CutsceneHandleToLua : ComponentToLua<CutsceneHandle>
    {

        /// <summary>
        /// Play
        /// </summary>
        /// <param name="handle">short类型组件Handle参数</param>
        public static void Play(int handle)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.Play();
        }

        /// <summary>
        /// Stop
        /// </summary>
        /// <param name="handle">short类型组件Handle参数</param>
        public static void Stop(int handle)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.Stop();
        }

        /// <summary>
        /// Pause
        /// </summary>
        /// <param name="handle">short类型组件Handle参数</param>
        public static void Pause(int handle)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.Pause();
        }

        /// <summary>
        /// Skip
        /// </summary>
        /// <param name="handle">short类型组件Handle参数</param>
        public static void Skip(int handle)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.Skip();
        }

        /// <summary>
        /// The first delegate ignores the CutsceneHandle it receives and instead calls call_back
        /// with the integer handle Lua passed in. The second delegate forwards each actorKey and
        /// actorData pair to func unchanged.
        /// </summary>
        public static void RefreshAllActors(int handle, LuaInterface.LuaFunction func, LuaInterface.LuaFunction call_back)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.RefreshAllActors(cutsceneHandle =>
            {
                call_back.Call(handle);
            }, (actorKey, actorData) =>
            {
                func.Call(actorKey, actorData);
            });
        }

        public static void WaitForFuncActor_SetActor(CutsceneHandle.WaitForFuncActor wait, int handle)
        {
            // The Lua object handle is converted into a Transform through LuaObjectPool and stored
            // as the wait object's Actor.
            wait.Actor = LuaObjectPool.singleton().GetTransform(handle);
        }

        public static void WaitForFuncActor_SetError(CutsceneHandle.WaitForFuncActor wait, string error)
        {
            wait.Error = error;
        }

        public static CutsceneHandler AddFinishedEvent(int handle, LuaInterface.LuaFunction func)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            // A new wrapper is created on every call, so adding the same LuaFunction twice
            // subscribes it twice. Each subscription must then be removed with its own returned
            // handler.
            CutsceneHandler ch = (sender, e) => 
            {
                func.Call(e);
            };
            com.OnFinished += ch;

            return ch;
        }

        /// <summary>
        /// Removal only has an effect with the exact CutsceneHandler that AddFinishedEvent
        /// returned; any other delegate leaves the subscription in place.
        /// </summary>
        public static void RemoveFinishedEvent(int handle, CutsceneHandler func)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.OnFinished -= func;
        }

        public static CutsceneHandler AddPauseEvent(int handle, LuaInterface.LuaFunction func)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            CutsceneHandler ch = (sender, e) =>
            {
                func.Call(e);
            };
            com.OnPaused += ch;

            return ch;
        }

        public static void RemovePauseEvent(int handle, CutsceneHandler func)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.OnPaused -= func;
        }

        public static CutsceneHandler AddCustomEventListener(int handle, LuaInterface.LuaFunction func)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            CutsceneHandler ch = (sender, e) =>
            {
                // Lua receives ToLuaAccelerator.NULL when the event has no actor. Otherwise the
                // actor is registered in LuaObjectPool each time the event fires, and that new
                // handle is passed along with the event args.
                int eventActorHandle = ToLuaAccelerator.NULL;
                if (e.EventActor != null)
                {
                    eventActorHandle = LuaObjectPool.singleton().ForceNewGameObject(e.EventActor, ToLuaAccelerator.NULL);
                }
                func.Call(e, eventActorHandle);
            };
            com.OnCustomEvent += ch;

            return ch;
        }

        public static void RemoveCustomEventListener(int handle, CutsceneHandler func)
        {
            CutsceneHandle com = CutsceneHandleToLua.GetCom(handle);
            com.OnCustomEvent -= func;
        }
    }
}
