/*
 * Gets and sets the material of the Skybox component behind a Lua handle, so Lua can swap the sky
 * at run time.
 */
using UnityEngine;

namespace WelveZo
{
    public class SkyboxToLua : ComponentToLua<Skybox> {
        public static void SetMaterial(int comHandle, Material mat) {
            Skybox comObj = GetCom(comHandle);
            comObj.material = mat;
        }

        public static Material GetMaterial(int comHandle) {
            Skybox comObj = GetCom(comHandle);
            return comObj.material;
        }
    }
}
