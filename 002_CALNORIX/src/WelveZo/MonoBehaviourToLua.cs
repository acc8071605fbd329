/*
 * Lua bindings that enable, read and destroy any Behaviour by component handle, using integer
 * flags converted by ToLuaAccelerator.
 */
using UnityEngine;
namespace WelveZo
{
    public class MonoBehaviourToLua : ComponentToLua<Behaviour>
    {
        public static void SetEnable(int comHandle, int enable)
        {
            Behaviour obj = GetCom(comHandle);
            if (obj == null)
            {
                return;
            }
            obj.enabled = ToLuaAccelerator.intToBool(enable);
        }
        public static int GetEnable(int comHandle)
        {
            Behaviour obj = GetCom(comHandle);
            return ToLuaAccelerator.boolToInt(obj.enabled);
        }

        /// <summary>
        /// The handle is dropped from the pool before Unity's Destroy, which takes effect later in
        /// the frame, so the handle stops resolving at once.
        /// </summary>
        public static void DestroyCom(int comHandle)
        {
            Behaviour obj = GetCom(comHandle);
            LuaObjectPool.singleton().DestroyComponent(comHandle);
            GameObject.Destroy(obj);
        }
    }
}
