/*
 * Gives a GameObject a simple extra light made only of a color and a direction. The light writes
 * into one of four global shader slots chosen by its layer, using ShaderParamHandler. Enabling
 * writes color times intensity and the negated forward vector into that slot; disabling sets the
 * slot's color to black. Changing the layer blackens the old slot before refreshing. The same
 * values can instead be written into or removed from a RendererMaterialPropertyBlock.
 */
using System;
using UnityEngine;
using Crystal;
using System.Collections.Generic;
using CALNORIX;
 
namespace Crystal
{
    /// <summary>
    /// 附加光组件，光源功能只包括设定颜色以及方向
    /// </summary>
    [Serializable]
    [ExecuteInEditMode]
    public class AdditionLight : MonoBehaviour
    {
        /// <summary>
        /// 附加光最大数量
        /// </summary>
        public static int MaxCount = ShaderPropertyName.MaxAdditionLightCount;

        /// <summary>
        /// 缓存每个收集过的附加光
        /// </summary>
        static LinkedList<AdditionLight> lightCollection = new LinkedList<AdditionLight>();

        /// <summary>
        /// 附加光光源层次
        /// </summary>
        public enum LightLayer
        {
            /// <summary>
            /// 第0层光源
            /// </summary>
            Light0,
            /// <summary>
            /// 第1层光源
            /// </summary>
            Light1,
            /// <summary>
            /// 第2层光源
            /// </summary>
            Light2,
            /// <summary>
            /// 第3层光源
            /// </summary>
            Light3,
        }

        [SerializeField, SetProperty("Layer")]
        LightLayer layer;

        public Color Color
        {
            get { return color; }
            // Writes the new color to the global slot at once. The direction is not touched.
            set { color = value; updateColor(); }
        }

        [SerializeField,SetProperty("Color")]
        Color color = Color.white;

        public float Intensity
        {
            get { return intensity; }
            set { intensity = value; updateColor(); }
        }

        /// <summary>
        /// 光线强度
        /// </summary>
        [Range(0, 5), SerializeField, SetProperty("Intensity")]
        float intensity = 1;

        public LightLayer Layer
        {
            get { return layer; }
            set 
            { 
                // The old slot is blackened only while enabled, since a disabled light has already
                // blackened it in OnDisable.
                if (enabled)
                    ShaderParamHandler.SetGlobalColor(ShaderPropertyName.GetAdditionLightColor((int)layer), Color.black);
                layer = value;
                if(Application.isPlaying)
                {
                    Refresh();
                }
                else
                {
                    // Outside play mode every AdditionLight is refreshed, so another light that
                    // shares the old slot writes its values back after it was blackened.
                    RefreshAll();
                }
            }
        }

        Transform tran;

        /// <summary>
        /// Looks up transform once and keeps it in tran for later direction updates.
        /// </summary>
        private Transform tranCache
        {
            get
            {
                if (tran == null)
                {
                    tran = transform;
                }
                return tran;
            }
        }

        void OnEnable()
        {
            Refresh();
        }

        void OnDisable()
        {
            
            ShaderParamHandler.SetGlobalColor(ShaderPropertyName.GetAdditionLightColor((int)layer), Color.black);
        }

        /// <summary>
        /// 刷新光线对象
        /// </summary>
        public void Refresh()
        {
            // Direction is written only here, so rotating the object after it is enabled changes
            // nothing until Refresh runs again.
            updateColor();
            updateDir();
        }


        /// <summary>
        /// 更新颜色
        /// </summary>
        void updateColor()
        {
            // Intensity scales the color. For example, white at intensity 2 sends (2,2,2,2).
            Color col = color * intensity;
            ShaderParamHandler.SetGlobalColor(ShaderPropertyName.GetAdditionLightColor((int)layer), col);
        }
        void updateDir()
        {
            // The negated forward vector points from surfaces toward the light.
            Vector3 dir = -tranCache.forward;
            ShaderParamHandler.SetGlobalVector(ShaderPropertyName.GetAdditionLightDir((int)layer), dir);
        }
       

        public void RefreshAll()
        {
            // Searches the scene for every AdditionLight on each call, including this one.
            var lights = FindObjectsOfType<AdditionLight>();
            
            foreach (var light in lights)
            {
                light.Refresh();
            }
        }

        /// <summary>
        /// 将本光源信息作为RendererMaterialPropertyBlock使用
        /// </summary>
        /// <param name="property"></param>
        public void FillMaterialPropertyBlock(RendererMaterialPropertyBlock property)
        {
            // Sets the same direction and scaled color as the global path, but only on the given
            // block.
            property.SetVector(ShaderPropertyName.GetAdditionLightDir((int)layer), -tranCache.forward, false);
            property.SetColor(ShaderPropertyName.GetAdditionLightColor((int)layer), color * intensity, false);
        }

        /// <summary>
        /// 将LightTransform清理掉
        /// </summary>
        /// <param name="property"></param>
        public static void CleanMaterialPropertyBlock(LightLayer layer, RendererMaterialPropertyBlock property)
        {
            // Static and keyed by layer, so a slot can be cleared without a light instance.
            property.RemoveVector(ShaderPropertyName.GetAdditionLightDir((int)layer), false);
            property.RemoveColor(ShaderPropertyName.GetAdditionLightColor((int)layer), false);
        }

    }
}
