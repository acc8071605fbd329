/*
 * Stores bloom tuning values as an editable asset and pushes them onto the main camera's
 * PostEffectBloom. Each property setter marks the config dirty, and CleanDirty lets whoever
 * consumes it reset the flag. QualityBloomHandle.ActivitySetting copies every value to the
 * camera's bloom component, adding one if missing, and enables it. Disable only switches off an
 * existing one.
 */
using UnityEngine;

namespace Crystal
{
    [CreateAssetMenu(fileName = "QualityBloomConfig", menuName = "Crystal/QualityBloomConfig" )]
    public class QualityBloom : ScriptableObject
    {

        /// 泛光效果强度，越高越亮
        [SerializeField]
        [SetProperty("Intensity")]
        [Range (0.0f, 3.0f)]
        [Tooltip ("泛光效果强度，越高越亮")]
        private float intensity;

        /// 模糊质量
        [SerializeField]
        [SetProperty("BlurQuality")]
        private PostEffectBloom.BlurQuality blurQuality;

        /// 降采样质量
        [SerializeField]
        [SetProperty("DownSampleQuality")]
        private PostEffectBloom.DownSampleQuality downSampleQuality = PostEffectBloom.DownSampleQuality.Middle;
        /// 降采样贴图缩小位数，越大越省性能
        [SerializeField]
        [SetProperty("DownSampleMultiple")]
        [Range  (8,1)]
        [Tooltip ("降采样贴图缩小位数，越大越省性能")]
        private int downSampleMultiple = 4;
        /// 泛光效果阈值,决定了哪个亮度以上的颜色会出现泛光，越高越暗
        [SerializeField]
        [SetProperty("Threshhold")]
        [Range (1, 0)]
        [Tooltip ("泛光效果阈值,决定了哪个亮度以上的颜色会出现泛光，越高越暗")]
        private float threshhold = 0.25f;
        /// 泛光范围，越大亮度扩散的范围越大
        [SerializeField, Range (0.25f, 6.0f)]
        [SetProperty("BlurSpread")]
        [Tooltip ("泛光范围，越大亮度扩散的范围越大")]
        private float blurSpread = 1.0f;
        /// 模糊效果迭代次数，越大性能越差
        [SerializeField]
        [SetProperty("BlurIterations")]
        [Range (1, 4)]
        [Tooltip ("模糊效果迭代次数，越大性能越差")]
        private int blurIterations = 1;


        public PostEffectBloom.DownSampleQuality DownSampleQuality{
            get{return downSampleQuality;}
            set{
                downSampleQuality = value;
                setDirty();
            }
        }

        public int DownSampleMultiple{
            get{return downSampleMultiple;}
            set{
                downSampleMultiple = value;
                setDirty();
            }
        }

        public float Threshhold{
            get{return threshhold;}
            set{
                threshhold = value;
                setDirty();
            }
        }

        public float Intensity{
            get{return intensity;}
            set{
                intensity = value;
                setDirty();
            }
        }

        public PostEffectBloom.BlurQuality BlurQuality{
            get{ return blurQuality;}
            set{
                blurQuality = value;
                setDirty();
            }
        }

        public float BlurSpread{
            get{return blurSpread;}
            set{
                blurSpread = value;
                setDirty();
            }
        }


        public int BlurIterations{
            get{return blurIterations;}
            set{
                blurIterations = value;
                setDirty();
            }
        }

        /// <summary>
        /// Starts true, so a newly loaded asset reads as changed; every setter sets it again and
        /// only CleanDirty clears it.
        /// </summary>
        private bool dirty = true;

        internal bool IsDirty{
            get{ return dirty; }
        }

        private void setDirty(){
            dirty = true;
        }

        internal void CleanDirty(){
            dirty = false;
        }
           
    }

    public static class QualityBloomHandle{
        /// <summary>
        /// With the flag true a missing PostEffectBloom is added to the main camera; with false the
        /// lookup never creates one. Returns null when there is no main camera.
        /// </summary>
        private static PostEffectBloom getBloom(bool create){
            var main = Camera.main;
            if(main == null){
                return null;
            }
            var ret = main.gameObject.GetComponent<PostEffectBloom>();
            if(create && ret == null){
                ret = main.gameObject.AddComponent<PostEffectBloom>();
            }
            return ret;
        }

        /// <summary>
        /// Does nothing when no main camera exists; otherwise all seven values are copied,
        /// replacing whatever the camera's component held. config must not be null, since it is
        /// read without a check.
        /// </summary>
        public static void ActivitySetting(QualityBloom config){
            var bloom = getBloom(true);
            if(bloom == null){
                return;
            }
            bloom.downSampleQuality = config.DownSampleQuality;
            bloom.downSampleMultiple = config.DownSampleMultiple;
            bloom.threshhold = config.Threshhold;
            bloom.intensity = config.Intensity;
            bloom.blurQuality = config.BlurQuality;
            bloom.blurSpread = config.BlurSpread;
            bloom.blurIterations = config.BlurIterations;
            bloom.enabled = true;
        }

        /// <summary>
        /// Leaves the component and its values in place, so a later ActivitySetting turns it back
        /// on.
        /// </summary>
        public static void Disable(){
            var bloom = getBloom(false);
            if(bloom != null){
                bloom.enabled = false;
            }
        }

    }
}
