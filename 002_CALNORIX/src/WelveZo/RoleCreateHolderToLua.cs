/*
 * Finds a scene GameObject by name with GameObject.Find, registers it with LuaObjectPool, and
 * returns the handle the pool gives back to Lua.
 */
using UnityEngine;

namespace WelveZo
{
    public class RoleCreateHolderToLua : MonoBehaviour {
        public static int GetSceneObject(string scenename) {
            GameObject target = GameObject.Find(scenename);
            return LuaObjectPool.singleton().NewGameObject(target, ToLuaAccelerator.NULL);
        }
    }
}
