/*
 * Gray post effect on the scene camera: while enabled the picture is blended toward its gray value by
 * the intensity (0 keeps the colours, 1 is fully gray). OnRenderImage blits the frame through a
 * material of the gray shader with the intensity set on it.
 */
using UnityEngine;

namespace CALNORIX
{
    [RequireComponent(typeof(Camera))]
    public class CameraGray : PostEffectsBase
    {
        [SerializeField]
        private float intensity = 1f;

        [SerializeField]
        private Shader shader;

        private Material material;

        public void SetIntensity(float value)
        {
            intensity = Mathf.Clamp01(value);
        }

        void Awake()
        {
            if (shader == null)
            {
                shader = ShaderHolder.Singleton().Find("CALNORIX/CameraGray");
            }
        }

        public override bool CheckResources()
        {
            CheckSupport(false);
            material = CheckShaderAndCreateMaterial(shader, material);
            if (!isSupported)
                ReportAutoDisable();
            return isSupported;
        }

        void OnDisable()
        {
            if (material)
                DestroyImmediate(material);
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (CheckResources() == false)
            {
                Graphics.Blit(source, destination);
                return;
            }
            material.SetFloat("_Intensity", intensity);
            Graphics.Blit(source, destination, material);
        }
    }
}
