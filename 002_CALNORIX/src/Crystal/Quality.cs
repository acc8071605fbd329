/*
 * Holds the global quality name and maps it to QualitySetting values configured on one scene
 * component. Setting CurrentQuality stores the name. If a Quality component is found in the scene,
 * it then refreshes every QualityRenderer and activates the matching setting. The active setting
 * is kept in a static field that others read through GetActiveQualitySetting. Static helpers let
 * renderers apply or clear a named setting's material properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Crystal
{
    [ExecuteInEditMode]
    public class Quality : MonoBehaviour {

        [SerializeField]
        private string[] qualitySettingKeys;

        [SerializeField]
        private QualitySetting[] qualitySettingValues;

        /// <summary>
        /// The default quality is the middle entry, "Middle", which curQuality starts with.
        /// </summary>
        public static string[] QualityNames = new string[]{ "Low", "Middle", "High" };

        private Dictionary<string, QualitySetting> qualitySettings;

        private static QualitySetting curQualitySetting;

        private static Quality curQualityCom;

        private static GameObject curQualityObj;

        public static string DefaultQuality {
            get{
                return QualityNames[1];
            }
        }

        /// <summary>
        /// Searches the scene only when the cached object is gone; Unity's null check on a
        /// destroyed GameObject makes this search again after that object is destroyed.
        /// </summary>
        private static Quality CurrentQualityCom{
            get{
                if(curQualityObj == null){
                    curQualityCom = GameObject.FindObjectOfType<Quality>();
                    if(curQualityCom != null){
                        curQualityObj = curQualityCom.gameObject;
                    }
                }
                return curQualityCom;
            }
        }

        private static string curQuality = DefaultQuality;

        public static string CurrentQuality{
            get{
                return curQuality;
            }

            set{
                // Equal names do nothing, so setting the same quality again does not re-run
                // activitySetting; with no Quality component the name is only stored and is
                // applied later in Start.
                if(!string.Equals(curQuality, value)){
                    curQuality = value;
                    if(CurrentQualityCom != null){
                        CurrentQualityCom.activitySetting();
                    }
                }
            }
        }

        public static QualitySetting GetActiveQualitySetting(){
            return curQualitySetting;
        }

        /// <summary>
        /// Returns silently when there is no Quality component or the name is not a configured key,
        /// leaving the property block untouched.
        /// </summary>
        public static void ActivityRendererQuality(string qualityName, RendererMaterialPropertyBlock property){
            if(CurrentQualityCom == null){
                return;
            }
            var setting = CurrentQualityCom.GetSetting(qualityName);
            if(setting == null){
                return;
            }
            setting.SetupMaterialProperty(property);
            property.ActivityProperty();
        }

        public static void DeactivityRendererQuality(RendererMaterialPropertyBlock property){
            QualitySetting.CleanMaterialProperty(property);
            property.ActivityProperty();
        }

        private Dictionary<string, QualitySetting> QualitySettings{
            get{
                if(qualitySettings == null){
                    qualitySettings = new Dictionary<string, QualitySetting>();
                    // Keys and values pair by index; a duplicated key makes Dictionary.Add throw.
                    for(int i = 0; i != qualitySettingKeys.Length; ++i){
                        qualitySettings.Add(qualitySettingKeys[i], qualitySettingValues[i]);
                    }
                }
                return qualitySettings;
            }
        }

        private QualitySetting CurrentQualitySetting{
            get{
                QualitySetting ret = null;
                // A name with no configured setting falls back to QualitySetting.defaultSetting.
                if(!QualitySettings.TryGetValue(CurrentQuality, out ret)){
                    ret = QualitySetting.defaultSetting;
                }
                return ret;
            }
        }

        private QualitySetting GetSetting(string qualityName){
            QualitySetting ret = null;
            QualitySettings.TryGetValue(qualityName, out ret);
            return ret;
        }

        void Start () {
            activitySetting ();
        }

        void activitySetting () {
            // Renderers are refreshed before the setting is activated and stored.
            QualityRenderer.ActiveQualitySettingFull();
            CurrentQualitySetting.ActiveSetting(this);
            curQualitySetting = CurrentQualitySetting;
        }
        
        private void OnDestroy()
        {
            // Clears the shared static only when it still holds this component's setting, so a
            // setting stored by another component is left in place.
            if(curQualitySetting == CurrentQualitySetting){
                curQualitySetting = null;
            }
        }
    }
}
