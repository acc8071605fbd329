/*
 * Swaps a renderer's shared material to the one configured for a quality, using a fixed quality
 * when set and otherwise the global Quality.CurrentQuality. It re-evaluates on enable, when
 * FixedQuality changes, and when Quality refreshes all instances through ActiveQualitySettingFull.
 * Materials arrive through a callback, so results for a quality that is no longer current are
 * dropped.
 */
using System.Linq;
using UnityEngine;

namespace Crystal
{
    [RequireComponent(typeof(Renderer))]
    [ExecuteInEditMode]
    public class QualityRenderer : MonoBehaviour {

        [SerializeField]
        private QualityMaterialConfig materialConfig;

        private Renderer rendererCache;

        private RendererMaterialPropertyBlock materialPropertyBlock;

        /// <summary>
        /// Last quality requested, not necessarily applied; because it is serialized, an enable
        /// with the same quality skips reloading.
        /// </summary>
        [SerializeField]
        private string currentQuality;
        
        public bool IsLoading{get; private set;}
        
        private string fixedQuality;

        public string FixedQuality{
            get{
                return fixedQuality;
            }
            set{
                if(fixedQuality == value){
                    return;
                }
                fixedQuality = value;
                ActiveQualitySetting();
            }
            
        }

        void Awake(){
            rendererCache = GetComponent<Renderer>();
            materialPropertyBlock = GetComponent<RendererMaterialPropertyBlock>();
        }

        void OnEnable () {
            ActiveQualitySetting();
        }

        void ActiveQualitySetting(){
            if(materialConfig == null){
                return;
            }

            var qualityName = string.IsNullOrEmpty(fixedQuality)?
                Quality.CurrentQuality
                :fixedQuality;
            
            if(string.Equals(currentQuality, qualityName)){
                return;
            }

            currentQuality = qualityName;

            // IsLoading clears only when a non-null material for the still-current quality
            // arrives.
            IsLoading = true;
            materialConfig.GetMaterial(qualityName, (qn,mat)=>{
                if(mat == null){
                    return;
                }
                // Guards against stale loads: if Low is requested and then High before Low's
                // material arrives, Low's callback sees currentQuality "High" and returns.
                if(!string.Equals(currentQuality, qn)){
                    return;
                }
                if(rendererCache != null && rendererCache.gameObject != null){
                    rendererCache.sharedMaterial = mat;
                }
                IsLoading = false;
            });

            // The property block changes only when a fixed quality is set. It gets that setting's
            // properties if the name is one of Low, Middle or High and equals the global quality,
            // and is cleared otherwise.
            if(materialPropertyBlock != null && !string.IsNullOrEmpty(fixedQuality)){
                if(Quality.QualityNames.Contains(fixedQuality) && string.Equals(fixedQuality, Quality.CurrentQuality)){
                    Quality.ActivityRendererQuality(fixedQuality, materialPropertyBlock);
                }else{
                    Quality.DeactivityRendererQuality(materialPropertyBlock);
                }
            }

        }

        /// <summary>
        /// Walks all active QualityRenderer objects in the loaded scenes; renderers already on the
        /// requested quality return early.
        /// </summary>
        public static void ActiveQualitySettingFull(){
            var fulls = GameObject.FindObjectsOfType<QualityRenderer>();
            foreach(var render in fulls){
                render.ActiveQualitySetting();
            }
        }
    }
}
