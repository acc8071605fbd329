/*
 * Applies per-type lighting values to the material property blocks of a model's renderers and
 * records every object it touched, so Release can clear the quality override and the property
 * blocks again. Configs are looked up by name, falling back to a default, and it also runs in edit
 * mode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CALNORIX
{
    [ExecuteInEditMode]
    public class RenderTextureQuality : MonoBehaviour
    {
        [System.Serializable]
        public class Config : Nirvana.SerializableDictionary< string, RenderTextureQualitySetting > { }

        [SerializeField]
        private RenderTextureQualitySetting defaultConfig;

        [SerializeField]
        private Config extensionConfigs;

        [SerializeField]
        private string materialQualityName;
        /// <summary>
        /// Objects holding a RendererMaterialPropertyBlock that ApplyConfig has handled since the
        /// last Release.
        /// </summary>
        private HashSet<GameObject> appliedGameObject = new HashSet<GameObject>();

        public void ApplyConfig(string configName, GameObject obj)
        {
            RenderTextureQualitySetting config;
            // An unknown name falls back to defaultConfig; extensionConfigs must not be null.
            if( !extensionConfigs.TryGetValue( configName, out config ) )
            {
                config = defaultConfig;
            }
            ApplyConfig( config, obj );
        }

        public void ApplyConfig(RenderTextureQualitySetting config, GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            // Only active objects are collected, since GetComponentsInChildren without an argument
            // skips inactive ones.
            Crystal.RendererMaterialPropertyBlock[] mats = obj.GetComponentsInChildren<Crystal.RendererMaterialPropertyBlock>();

            // A non-empty materialQualityName forces that quality on every collected block's
            // QualityRenderer.
            if (!string.IsNullOrEmpty(materialQualityName))
            {
                foreach (var mat in mats)
                {
                    Crystal.QualityRenderer qr = mat.GetComponent<Crystal.QualityRenderer>();
                    if (qr)
                    {
                        qr.FixedQuality = materialQualityName;
                    }
                }
            }

            // With no config the objects are still recorded, so Release still clears their
            // override and property blocks.
            if (config != null)
            {
                foreach (var mat in mats)
                {
                    config.SetupRendererMaterialProperty(mat);
                    mat.ActivityProperty();
                    appliedGameObject.Add(mat.gameObject);
                }
            }
            else
            {
                foreach (var mat in mats)
                {
                    appliedGameObject.Add(mat.gameObject);
                }
            }
        }

        public void Release()
        {
            // Skips destroyed objects, clears FixedQuality and calls Clean on each block, then
            // empties the set.
            foreach( var item in appliedGameObject)
            {
                if (item == null)
                    continue;
                Crystal.QualityRenderer qr = item.GetComponent<Crystal.QualityRenderer>();
                if( qr != null )
                {
                    qr.FixedQuality = null;
                }

                Crystal.RendererMaterialPropertyBlock rmp = item.GetComponent<Crystal.RendererMaterialPropertyBlock>();
                if( rmp != null )
                {
                    rmp.Clean( true );
                }
            }
            appliedGameObject.Clear();
        }
    }
}
