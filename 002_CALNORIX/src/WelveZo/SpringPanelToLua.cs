/*
 * Starts a SpringPanel move toward pos with the given strength, on the GameObject that
 * LuaObjectPool holds for the handle.
 */
using UnityEngine;

namespace WelveZo
{
    public class SpringPanelToLua : ComponentToLua<SpringPanel> {
        public static void BeginMove(int handle, Vector3 pos,int strength) {
            GameObject go = LuaObjectPool.singleton().GetGameObject(handle);
            SpringPanel.Begin(go, pos, strength);
        }
    }
}
