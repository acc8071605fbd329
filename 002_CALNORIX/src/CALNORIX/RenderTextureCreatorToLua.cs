/*
 * Lua bridge for RenderTextureCreator. create sets one up on a UI object. The other methods
 * resolve the component from an int handle with GetCom and forward render texture, camera, model
 * display, click and layer settings to it. Models are shown from a GameObject handle via
 * ShowModel, while AddModel only logs an error.
 */
using UnityEngine;
using LuaInterface;
using WelveZo;

namespace CALNORIX
{
    public class RenderTextureCreatorToLua : ComponentToLua<RenderTextureCreator>
    {

        /// <summary>
        /// uvRate arrives as an int in tenths and becomes a float rate: for example, 15 becomes 1.5
        /// and 10 becomes 1.0. An objHandle of 0 skips the lookup and passes a null object to
        /// create. The returned handle is the component fetched from objHandle through
        /// GameObjectToLua.GetComponent.
        /// </summary>
        public static int create(int objHandle, string type, Vector2 size, int uvRate)
        {
            GameObject uiObj = null;
            if (objHandle != 0)
            {
                uiObj = LuaObjectPool.singleton().GetGameObject(objHandle);
            }
            float rate = uvRate / 10.0f;
            RenderTextureCreator.create(uiObj, type, size, 0, 0, rate);
            return GameObjectToLua.GetComponent(objHandle, 34);
        }

        public static void SetRenderTextureParam(int comHandle, int antiAliasing, int rendertextureformat, int depthbuffer, int wrapmode, int filtermodel)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            rtexcreator.SetRenderTextureParam(antiAliasing, rendertextureformat, depthbuffer, wrapmode, filtermodel);
        }

        public static void SetCameraParam(int comHandle, int fieldOfView, int farClipPlane, int layer_start, int offset)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            rtexcreator.SetCameraParam(fieldOfView, farClipPlane, layer_start, offset);
        }

        /// <summary>
        /// Ignores every argument and only logs an error, so no model is loaded.
        /// </summary>
        public static void AddModel(int comHandle, string modelpath, string modelname, int enable, float baseheight)
        {
            Debug.LogError("接口已删除请及时修改加载模型的方法为UICombine插件加载");
        }

        public static void ChangeShowModel(int comHandle, string modelname)
        {

            RenderTextureCreator rtexcreator = GetCom(comHandle);
            rtexcreator.ChangeShowModel(modelname);
        }

        /// <summary>
        /// enable arrives from Lua as an int and is turned into a bool with
        /// ToLuaAccelerator.intToBool before ShowModel is called.
        /// </summary>
        public static void ShowModel(int comHandle, int handle, string modelname, int enable, float baseheight)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
            bool isenable = ToLuaAccelerator.intToBool(enable);
            rtexcreator.ShowModel(obj, modelname, isenable, baseheight);
        }

        /// <summary>
        /// Passes "click" as the first argument to SetOnClick. The lambda keeps func referenced for
        /// as long as the creator holds it.
        /// </summary>
        public static void ClickEvent(int comHandle, LuaFunction func)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            rtexcreator.SetOnClick("click", () =>
              {
                  func.Call();
              });
        }

        public static void DestoryModelCamera(int comHandle)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            rtexcreator.Release();
        }

        public static void ReSetLayer(int comHandle, int layer)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            rtexcreator.ReSetLayer(layer);
        }

        public static void SetModelCameraFlow(int comHandle,int handle,float cameraposition_y,float cameraposition_z)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
            rtexcreator.SetModelCameraFlow(obj, cameraposition_y, cameraposition_z);
        }

        public static void RemoveModelCameraFlow(int comHandle)
        {
            RenderTextureCreator rtexcreator = GetCom(comHandle);
            rtexcreator.RemoveModelCameraFlow();
        }
    }
}
