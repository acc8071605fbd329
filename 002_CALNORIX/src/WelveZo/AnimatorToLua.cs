/*
 * Static entry points that let Lua drive an Animator found by integer handle: triggers, int and
 * bool parameters, the controller, and animation event callbacks. Each call resolves the handle
 * through ComponentToLua, so a stale or wrong handle gives a null animator, which most calls skip
 * silently.
 */
using UnityEngine;
using System;

using Nirvana;

namespace WelveZo
{
    public class AnimatorToLua : ComponentToLua<Animator>
    {
        public static void SetTrigger(int comHandle, string triggerName)
        {
            Animator animator = GetCom(comHandle);

            if (animator != null)
            {
                animator.SetTrigger(triggerName);
            }
        }
        public static void ResetTrigger(int comHandle, string triggerName)
        {
            Animator animator = GetCom(comHandle);
            if (animator != null)
            {
                animator.ResetTrigger(triggerName);
            }
        }

        public static Action<string,AnimatorStateInfo> ListenEvent(int comHandle, string eventName, LuaInterface.LuaFunction func)
        {
            Animator animator = GetCom(comHandle);

			// The Lua function receives only the event name; the AnimatorStateInfo is dropped.
			var cb = new Action<string, AnimatorStateInfo>((e, animState) => {
				func.Call(e);
			});

            if (animator != null)
            {
				// The returned delegate is the only handle for later removal, so Lua must keep it
				// and pass it to UnlistenEvent; null comes back when the animator is missing.
				return animator.ListenEvent(eventName, cb);
            }

            return null;
        }

        public static void UnlistenEvent(int comHandle, string eventName, Action<string, AnimatorStateInfo> del)
        {
            Animator animator = GetCom(comHandle);

            if (animator != null)
            {
                animator.UnlistenEvent(eventName, del);
            }
        }

        public static void SetInt(int comHandle, string iName, int i)
        {
            Animator animator = GetCom(comHandle);

            if (animator != null)
            {
                animator.SetInteger(iName, i);
            }
        }

        public static void SetState(int comHandle, int st)
        {
            // The parameter name is fixed to state, so the controller needs an int parameter with
            // that name.
            SetInt(comHandle, "state", st);
        }

        public static void SetBool(int comHandle, string iName,bool b)
        {
            Animator animator = GetCom(comHandle);

            if (animator != null)
            {
                animator.SetBool(iName, b);
            }
        }

        public static void WaitEvent(int comHandle, string eventName, LuaInterface.LuaFunction func)
        {
            Animator animator = GetCom(comHandle);

			// Wrapped the same way as in ListenEvent, but no delegate is returned, so this
			// registration can't be removed through UnlistenEvent.
			var cb = new Action<string, AnimatorStateInfo>((param, animState)=>{
				func.Call(param);
			});

            if (animator != null)
            {
                animator.WaitEvent(eventName, cb);
            }
        }

        public static void SetController(int comHandle, RuntimeAnimatorController con)
        {
            Animator animator = GetCom(comHandle);

            if(animator != null)
            {
                animator.runtimeAnimatorController = con;
            }
        }
    }
}
