/*
 * Applies a bloom glow to the camera image. Bright parts of the frame are written into a smaller
 * texture, blurred over several passes, then combined back over the full image. Awake picks up the
 * shader when none is assigned, and CheckResources builds the material from it before every frame.
 * OnRenderImage runs the pass chain, and the material is destroyed when the component is disabled.
 * The internal fields are written from outside, for example by QualityBloomHandle copying a
 * QualityBloom config.
 */
using UnityEngine;

namespace Crystal
{
    /// 泛光效果
    [ExecuteInEditMode]
    [RequireComponent (typeof(Camera))]
    public class PostEffectBloom : PostEffectsBase
    {

        /// 泛光效果强度，越高越亮
        [SerializeField]
        [Range (0.0f, 3.0f)]
        [Tooltip ("泛光效果强度，越高越亮")]
        internal float intensity;
        /// 降采样质量
        [SerializeField]
        internal DownSampleQuality downSampleQuality = DownSampleQuality.Middle;
        /// 降采样贴图缩小位数，越大越省性能
        [SerializeField]
        [Range  (8,1)]
        [Tooltip ("降采样贴图缩小位数，越大越省性能")]
        internal int downSampleMultiple = 4;
        /// 泛光效果阈值,决定了哪个亮度以上的颜色会出现泛光，越高越暗
        [SerializeField]
        [Range (1, 0)]
        [Tooltip ("泛光效果阈值,决定了哪个亮度以上的颜色会出现泛光，越高越暗")]
        internal float threshhold = 0.25f;
        /// 泛光范围，越大亮度扩散的范围越大
        [SerializeField, Range (0.25f, 6.0f)]
        [Tooltip ("泛光范围，越大亮度扩散的范围越大")]
        internal float blurSpread = 1.0f;
        /// 模糊质量
        [SerializeField]
        internal BlurQuality blurQuality;
        /// 模糊效果迭代次数，越大性能越差
        [SerializeField, Range (1, 4)]
        [Tooltip ("模糊效果迭代次数，越大性能越差")]
        internal int blurIterations = 1;

        [SerializeField]
        Shader shader;

        Material material;

        void Awake () {
            if (shader == null) {
                // Looks the shader up by name, so a component added by code, which has no
                // serialized shader, still gets one.
                shader = CALNORIX.ShaderHolder.Singleton().Find("Crystal/PostEffectBloom");
            }
        }

        public override bool CheckResources ()
        {
            CheckSupport (false);

            material = CheckShaderAndCreateMaterial (shader, material);

            if (!isSupported)
                ReportAutoDisable ();
            return isSupported;
        }

        void OnDisable ()
        {
            if (material)
                DestroyImmediate (material);
        }

        /// <summary>
        /// Shader passes 1 to 3 are the down-sample passes; pass 0 is kept for the final combine in
        /// OnRenderImage.
        /// </summary>
        private int geteDownSamplePass ()
        {
            switch (downSampleQuality) {
            case DownSampleQuality.Low:
                return 1;
            case DownSampleQuality.Middle:
                return 2;
            case DownSampleQuality.High:
                return 3;
            default:
                return 1;
            }
        }

        /// <summary>
        /// Returns the first of the two consecutive blur passes each iteration runs: 4 and 5 for
        /// Low, 6 and 7 for High.
        /// </summary>
        private int geteBlurPassStartIndex ()
        {
            switch (blurQuality) {
            case BlurQuality.Low:
                return 4;
            case BlurQuality.High:
                return 6;
            default:
                return 4;
            }
        }

        void OnRenderImage (RenderTexture source, RenderTexture destination)
        {
            // Without a supported material the image is copied through unchanged, so the camera
            // still shows a frame.
            if (CheckResources () == false) {

                Graphics.Blit (source, destination);
                return;

            }
            
            source.filterMode = FilterMode.Bilinear;

            // Integer division sets the working size; for example, a 1920x1080 source with
            // downSampleMultiple 4 gives 480x270 temporaries.
            var widthMod = source.width / downSampleMultiple;
            var heightMod = source.height / downSampleMultiple;

            //调整亮度
            var rt = RenderTexture.GetTemporary (widthMod, heightMod, 0, source.format);
            rt.filterMode = FilterMode.Bilinear;
            // Threshold and intensity travel in x and y of _Parameter for the down-sample pass
            // that follows.
            material.SetVector ("_Parameter", new Vector4 (threshhold, intensity));
            //降采样
            var downSamplepass = geteDownSamplePass ();
            Graphics.Blit (source, rt, material, downSamplepass);
            //进行模糊
            var blurStartIndex = geteBlurPassStartIndex ();
            for (var i = 0; i < blurIterations; i++) {
                // z carries the blur offset, growing with each iteration: with blurSpread 1.0 and
                // three iterations it is 1, 2 and 3.
                material.SetVector ("_Parameter", new Vector4 (threshhold, intensity, (1 + i) * blurSpread));
                var rt2 = RenderTexture.GetTemporary (widthMod, heightMod, 0, source.format);
                rt2.filterMode = FilterMode.Bilinear;

                Graphics.Blit (rt, rt2, material, blurStartIndex);
                // Each temporary is released as soon as its successor is written, so at most two
                // blur textures are held at once and rt always holds the latest result.
                RenderTexture.ReleaseTemporary (rt);
                rt = rt2;

                rt2 = RenderTexture.GetTemporary (widthMod, heightMod, 0, source.format);
                rt2.filterMode = FilterMode.Bilinear;
                Graphics.Blit (rt, rt2, material, blurStartIndex + 1);
                RenderTexture.ReleaseTemporary (rt);
                rt = rt2;
            }

            material.SetTexture ("_Bloom", rt);
            // Pass 0 combines the original source with the blurred _Bloom texture into the
            // destination; rt is released only after this.
            Graphics.Blit (source, destination, material, 0);

            RenderTexture.ReleaseTemporary (rt);
        
        }

        public enum DownSampleQuality
        {
            Low,
            Middle,
            High
        }
        public enum BlurQuality
        {
            Low,
            High
        }
    }
}
