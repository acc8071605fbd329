/*
 * Exposes ActorObject operations to Lua as static methods that take integer handles instead of
 * object references. Each method resolves the actor through GetCom, turns Lua-side int flags into
 * bools with intToBool, and wraps LuaFunction callbacks in C# delegates so the actor can call back
 * into Lua. Transforms and components passed in are looked up by handle in LuaObjectPool, and
 * child points handed back to Lua are registered there under the actor's object handle.
 */
using LuaInterface;
using UnityEngine;
using WelveZo;
using CALNORIX;

namespace CALNORIX
{
    public class ActorObjectToLua : ComponentToLua<ActorObject>
    {
        /// <summary>
        /// isFilter arrives from Lua as an int and is converted by intToBool before reaching the
        /// actor.
        /// </summary>
        public static void SetDefaultHurtEff(int effId, int isFilter)
        {
            ActorObject.SetDefaultHurtEff(effId, ToLuaAccelerator.intToBool(isFilter));
        }

        public static void PlayHurt(int actorHandle, string actionName, Vector3 pos)
        {
            var actor = GetCom(actorHandle);
            actor.PlayHurt(actionName, pos);
        }

        public static void ListenFlyerEvent(int actorHandle, LuaFunction func)
        {
            var actor = GetCom(actorHandle);
            // The delegate forwards the effect handle, action name and effect type to the Lua
            // function unchanged.
            actor.ListenFlyerEvent(delegate (int effhandle, string action_name, int effectType)
            {
                func.Call(effhandle, action_name, effectType);
            });
        }

        public static void LaunchFlyer(int actorHandle, int flyerHandle, int targetHandle, LuaFunction eve)
        {
            var actor = GetCom(actorHandle);
            var targetTrans = LuaObjectPool.singleton().GetTransform(targetHandle);
            // When either the actor or the target cannot be found, eve is still called at once, so
            // the Lua side's continuation runs even though no flyer is launched.
            if (actor != null && targetTrans != null)
            {
                actor.LaunchFlyer(flyerHandle, targetTrans, delegate
                {
                    if (eve != null)
                    {
                        eve.Call();
                    }
                });
            }
            else
            {
                if (eve != null)
                {
                    eve.Call();
                }
            }
        }

        public static void SetMoveTargetPosGet(int actorHandle, LuaFunction func)
        {
            var actor = GetCom(actorHandle);
            actor.SetMoveTargetPosGet(delegate
            {
                if (func != null)
                {
                    // The Lua function's single return value is cast to Vector3; with no function
                    // the getter yields Vector3.zero.
                    return (Vector3)func.SingleReturnCall(null);
                }
                return Vector3.zero;
            });
        }

        public static void SetMoveEndAction(int actorHandle, LuaFunction func)
        {
            var actor = GetCom(actorHandle);
            actor.SetMoveEndAction(delegate
            {
                if (func != null)
                {
                    func.Call();
                }
            });
        }

        public static void SetMoveAgent(int actorHandle, int agentHandle)
        {
            var actor = GetCom(actorHandle);
            // The pooled component is cast with as, so a handle to any other component type passes
            // null to SetMoveAgent.
            var agent = LuaObjectPool.singleton().GetComponent(agentHandle) as UnityEngine.AI.NavMeshAgent;
            actor.SetMoveAgent(agent);
        }

        public static void PlayEffect(int actorHandle, int effHandle, Vector3 pos)
        {
            var actor = GetCom(actorHandle);
            actor.PlayEffect(effHandle, pos);
        }

        public static int GetCenterPoint(int actorHandle)
        {
            var actor = GetCom(actorHandle);
            var centerTrans = actor.CenterPoint;
            // Lua receives ToLuaAccelerator.NULL when the actor has no center point.
            if (centerTrans == null)
            {
                return ToLuaAccelerator.NULL;
            }
            // The center point's GameObject is registered in the pool with the actor's object
            // handle as its parent, and the new handle is what Lua gets back.
            var parentHandle = LuaObjectPool.ObjHolder.comHandleToObjHandle(actorHandle);
            return LuaObjectPool.singleton().NewGameObject(centerTrans.gameObject, parentHandle);
        }

        public static int GetTopPoint(int actorHandle)
        {
            var actor = GetCom(actorHandle);
            // Same pattern as GetCenterPoint, applied to the top point.
            var topTrans = actor.TopPoint;
            if (topTrans == null)
            {
                return ToLuaAccelerator.NULL;
            }
            var parentHandle = LuaObjectPool.ObjHolder.comHandleToObjHandle(actorHandle);
            return LuaObjectPool.singleton().NewGameObject(topTrans.gameObject, parentHandle);
        }

        public static float GetRadius(int actorHandle)
        {
            var actor = GetCom(actorHandle);
            return actor.Radius;
        }

        /// <summary>
        /// 设置角色是否为主角
        /// </summary>
        public static void SetMainRole(int actorHandle, int mainRole)
        {
            var actor = GetCom(actorHandle);
            actor.IsMainRole = ToLuaAccelerator.intToBool(mainRole);
        }

        /// <summary>
        /// 改变角色状态
        /// </summary>
        public static void ChangeAction(int actorHandle, int state)
        {
            var actor = GetCom(actorHandle);
            // The Animator is looked up on the actor's GameObject on every call.
            var anim = actor.GetComponent<Animator>();
            // SHOW and IDLE_SP fire the "show" and "idle_sp1" triggers; every other state value is
            // written directly to the integer parameter "state".
            if ((ActorState)state == ActorState.SHOW)
            {
                anim.SetTrigger("show");
            }
            else if ((ActorState)state == ActorState.IDLE_SP)
            {
                anim.SetTrigger("idle_sp1");
            }
            else
            {
                anim.SetInteger("state", state);
            }
        }

        public static void CombineData(int actorHandle, string key, int dataObjHandle)
        {
            var actor = GetCom(actorHandle);
            var dataObj = LuaObjectPool.singleton().GetGameObject(dataObjHandle);
            // Passes the ActorObjectData component of the GameObject found by handle; GetComponent
            // gives null when there is none.
            actor.CombineData(key, dataObj.GetComponent<ActorObjectData>());
        }

        public static void ClearData(int actorHandle, string key)
        {
            var actor = GetCom(actorHandle);
            actor.ClearData(key);
        }

        public static void Init(int actorHandle)
        {
            var actor = GetCom(actorHandle);
            actor.Init();
        }

        /// <summary>
        /// 设置是否需要特效渲染
        /// </summary>
        public static void SetEffectShowEnable(int actorHandle, int enable)
        {
            var actor = GetCom(actorHandle);
            actor.SetEffectShowEnable(ToLuaAccelerator.intToBool(enable));
        }

        /// <summary>
        /// 设置特效屏蔽
        /// </summary>
        public static void SetIgnoreEffectFilter(int actorHandle, int ignore)
        {
            var actor = GetCom(actorHandle);
            actor.SetIgnoreEffectFilter(ToLuaAccelerator.intToBool(ignore));
        }

        public static void Reset(int actorHandle)
        {
            var actor = GetCom(actorHandle);
            actor.Reset();
        }
    }
}
