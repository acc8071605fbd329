using UnityEngine;
using WelveZo;

namespace CALNORIX
{
    /// <summary>
    /// CameraRTCapture 公共静态方法 输出封装类
    /// </summary>
    public class CameraRTCaptureToLua : ComponentToLua<CameraRTCapture>
    {
        /// <summary>
        /// Capture
        /// </summary>
        /// <param name="comHandle">short类型组件Handle参数</param>
        public static Texture Capture(int comHandle)
        {
            CameraRTCapture com = CameraRTCaptureToLua.GetCom(comHandle);
            return com.Capture();
        }
    }
}
