using UnityEngine;

namespace WelveZo
{
    public class SpringPanelToLua : ComponentToLua<SpringPanel> {
        public static void BeginMove(int comHandle, Vector3 v,int sth) {
            GameObject go = LuaObjectPool.singleton().GetGameObject(comHandle);
            SpringPanel.Begin(go, v, sth);
        }
    }
}
