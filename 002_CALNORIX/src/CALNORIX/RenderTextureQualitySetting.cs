/*
 * Holds one set of lighting values for a RenderTexture type, namely an ambient colour, an optional
 * sun and a fixed array of addition lights, and writes them into a renderer's material property
 * block.
 */
using UnityEngine;

namespace CALNORIX
{
    [ExecuteInEditMode]
    // 这个类是个配置类，不同类型的RenderTexture配置信息不同，用这个类来编辑配置信息
    public class RenderTextureQualitySetting : MonoBehaviour
    {
        [SerializeField]
        private Color ambientColor;

        [SerializeField]
        private Light Sun;

        [SerializeField]
        [HideInInspector]
        private Crystal.AdditionLight[] additionLights;

        internal void SetupRendererMaterialProperty(Crystal.RendererMaterialPropertyBlock materialProperty)
        {
            // The ambient colour is written every time, even when no other values are set.
            materialProperty.SetColor(Crystal.ShaderPropertyName.UNITY_AMBIENT_COLOR, ambientColor, false);

            // Without a sun the block's sun values are cleaned instead of being left as they were.
            if (Sun != null)
            {
                Crystal.LightExtension.FillMaterialPropertyBlock(Sun, materialProperty);
            }
            else
            {
                Crystal.LightExtension.CleanMaterialPropertyBlock(materialProperty);
            }

            // additionLights must not be null; a null slot's index is cast to LightLayer, so its
            // position in the array decides which light layer is cleaned.
            for (int i = 0; i != additionLights.Length; ++i)
            {
                Crystal.AdditionLight light = additionLights[i];
                if (light != null)
                {
                    light.FillMaterialPropertyBlock(materialProperty);
                }
                else
                {
                    Crystal.AdditionLight.CleanMaterialPropertyBlock((Crystal.AdditionLight.LightLayer)i, materialProperty);
                }
            }
        }
    }
}
