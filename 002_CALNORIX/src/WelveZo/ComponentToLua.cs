/*
 * Resolves a Lua handle to a component; the as-cast yields null when the pooled component is not a
 * T.
 */
using UnityEngine;

namespace WelveZo
{
    public class ComponentToLua<T> where T : Component
    {
        public static T GetCom(int comHandle)
        {
            return LuaObjectPool.singleton().GetComponent(comHandle) as T;
        }
    }
}
