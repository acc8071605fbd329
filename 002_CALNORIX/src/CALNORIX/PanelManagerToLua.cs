/*
 * Lets Lua cache the characters of a UILabel's trueTypeFont in PanelManager.
 */
using UnityEngine;
using WelveZo;
using LuaInterface;

namespace CALNORIX
{
    public class PanelManagerToLua
    {
        public static void CacheFontCharactersFromLabel(int labelHandle)
        {
            // The handle must name a UILabel, since the as cast gives null for any other
            // component.
            UILabel label = LuaObjectPool.singleton().GetComponent(labelHandle) as UILabel;
            MonoSingleton<PanelManager>.Singleton().CacheFontCharacters(label.trueTypeFont);
        }
    }
}
