/*
 * Lets Lua call Refresh on a FullTextureAdaptation component, found from its int handle by the
 * inherited GetCom.
 */
using UnityEngine;
using LuaInterface;
using WelveZo;
using Nirvana;

namespace CALNORIX
{
    public class FullTextureAdaptationToLua : ComponentToLua<FullTextureAdaptation>
    {
        public static void Refresh(int comHandle)
        {
            FullTextureAdaptation fullTexture = GetCom(comHandle);
            fullTexture.Refresh();
        }
    }
}
