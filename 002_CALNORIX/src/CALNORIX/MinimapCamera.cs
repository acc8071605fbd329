/*
 * The minimap: an orthographic camera looking down on the scene renders into a square texture, and the
 * map's UV (0..1 across that texture) follows from the camera's view. World points map to UV through
 * the camera; UV maps back to the ground plane at groundHeight.
 */
using UnityEngine;

namespace CALNORIX
{
    [RequireComponent(typeof(Camera))]
    public class MinimapCamera : MonoBehaviour
    {
        public static MinimapCamera Instance { get; private set; }

        [SerializeField]
        private Texture2D mapTexture;
        [SerializeField]
        private int textureSize = 256;
        [SerializeField]
        private float groundHeight = 0f;

        private Camera cam;

        public Texture2D MapTexture
        {
            get { return mapTexture; }
        }

        private void Awake()
        {
            Instance = this;
            cam = GetComponent<Camera>();
            cam.orthographic = true;
            if (mapTexture == null)
            {
                mapTexture = new Texture2D(textureSize, textureSize);
            }
            cam.targetTexture = new RenderTexture(mapTexture.width, mapTexture.height, 16);
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public Vector2 TransformWorldToUV(Vector3 pos)
        {
            Vector3 vp = cam.WorldToViewportPoint(pos);
            return new Vector2(vp.x, vp.y);
        }

        public Vector2 TransformWorldDirToUV(Vector3 dir)
        {
            Vector3 local = cam.transform.InverseTransformDirection(dir);
            return new Vector2(local.x / (2f * cam.orthographicSize * cam.aspect), local.y / (2f * cam.orthographicSize));
        }

        public Vector3 TransformUVToWorld(Vector2 uv)
        {
            Vector3 pos = cam.ViewportToWorldPoint(new Vector3(uv.x, uv.y, 0f));
            Vector3 forward = cam.transform.forward;
            if (Mathf.Abs(forward.y) > 1e-5f)
            {
                pos += forward * ((groundHeight - pos.y) / forward.y);
            }
            return pos;
        }
    }
}
