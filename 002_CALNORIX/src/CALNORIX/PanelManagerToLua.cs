using UnityEngine;
using WelveZo;
using LuaInterface;

namespace CALNORIX
{
    public class PanelManagerToLua
    {
        public static void CacheFontCharactersFromLabel(int label)
        {
            UILabel lb = LuaObjectPool.singleton().GetComponent(label) as UILabel;
            MonoSingleton<PanelManager>.Singleton().CacheFontCharacters(lb.trueTypeFont);
        }
    }
}
