/*
 * Lua bindings for NGUIFollowTarget; followTarget is a component handle.
 */
using UnityEngine;
namespace WelveZo
{
    public class NGUIFollowTargetToLua : ComponentToLua<NGUIFollowTarget>
    {
        public static void SyncPosition(int followTarget, Vector3 pos)
        {
            NGUIFollowTarget follow = GetCom(followTarget);
            follow.SyncPosition(pos);
        }
        /// <summary>
        /// target is an object handle. ToLuaAccelerator.NULL clears the target; otherwise the
        /// pooled Transform is used, which is null for a freed handle.
        /// </summary>
        public static void SetTarget(int followTarget, int target)
        {
            NGUIFollowTarget follow = GetCom(followTarget);
            if (target == ToLuaAccelerator.NULL)
            {
                follow.SetTarget(null);
                return;
            }
            Transform tran = LuaObjectPool.singleton().GetTransform(target);
            follow.SetTarget(tran);
        }
        public static Vector3 GetOffset(int followTarget)
        {
            NGUIFollowTarget follow = GetCom(followTarget);
            return follow.Offset;
        }
        public static void SetOffset(int followTarget, Vector3 offset)
        {
            NGUIFollowTarget follow = GetCom(followTarget);
            follow.Offset = offset;
        }
    }
}
