/*
 * Static entry that finds an IconRender by integer handle and sets its icon texture.
 */
using UnityEngine;
using WelveZo;

namespace CALNORIX
{
    public class IconRenderToLua : ComponentToLua<IconRender>
    {
        public static void SetIcon(int handle, Texture icon)
        {
            IconRender iconRender = GetCom(handle);
            iconRender.SetIcon(icon);
        }
    }
}
