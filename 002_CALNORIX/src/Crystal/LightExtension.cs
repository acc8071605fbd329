/*
 * Copies a directional Light's direction (negated forward) and its color times intensity into the
 * main-light slots of a RendererMaterialPropertyBlock, or removes them. Other light types leave
 * the block unchanged.
 */
using UnityEngine;
using Crystal;

namespace Crystal
{
    public static class LightExtension 
    {
        /// <summary>
        /// 从光源属性中生成RendererMaterialPropertyBlock，首先测试在运行时动态生成MaterialPropertyBlock是高消耗低效率的操作
        /// </summary>
        /// <param name="light">光源</param>
        /// <param name="property">材质属性覆盖块</param>
        public static void FillMaterialPropertyBlock(this Light light, RendererMaterialPropertyBlock property)
        {
            //目前只支持平行光
            if (light.type == LightType.Directional)
            {
                // The negated forward vector points toward the light, like AdditionLight's
                // direction.
                property.SetVector(ShaderPropertyName.UNITY_WORLD_SPACE_LIGHT_POS0, -light.transform.forward, false);
                // Intensity is folded into the color, as AdditionLight also does.
                property.SetColor(ShaderPropertyName.UNITY_LIGHT_COLOR0, light.color * light.intensity, false);
            }
        }

        /// <summary>
        /// 将LightTransform清理掉
        /// </summary>
        /// <param name="property"></param>
        public static void CleanMaterialPropertyBlock(RendererMaterialPropertyBlock property)
        {
            property.RemoveVector(ShaderPropertyName.UNITY_WORLD_SPACE_LIGHT_POS0, false);
            property.RemoveColor(ShaderPropertyName.UNITY_LIGHT_COLOR0, false);
        }
    }
}
