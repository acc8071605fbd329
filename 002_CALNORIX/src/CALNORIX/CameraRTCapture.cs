/*
 * Renders the camera it sits on into a new render texture of the configured size (the screen's when
 * 0) and hands the texture out; the camera's own target is left as it was.
 */
using UnityEngine;

namespace CALNORIX
{
    [RequireComponent(typeof(Camera))]
    public class CameraRTCapture : MonoBehaviour
    {
        [SerializeField]
        private int width = 0;
        [SerializeField]
        private int height = 0;
        [SerializeField]
        private int depth = 24;

        public Texture Capture()
        {
            Camera cam = GetComponent<Camera>();
            var rt = new RenderTexture(width > 0 ? width : Screen.width, height > 0 ? height : Screen.height, depth);
            rt.Create();
            RenderTexture old = cam.targetTexture;
            cam.targetTexture = rt;
            cam.Render();
            cam.targetTexture = old;
            return rt;
        }
    }
}
