/*
 * Editable asset for scene quality options: a reflection cubemap toggle and cubemap, and a top
 * light with an enable flag, range, intensity and power. Every setter marks the asset dirty, and a
 * consumer resets the flag with CleanDirty. Unlike the other configs the class is sealed, and its
 * QualityObjLayer is 8 where QualityCharacter uses 9.
 */
using UnityEngine;

namespace Crystal
{
    [ExecuteInEditMode]
    [CreateAssetMenu(fileName = "QualitySceneConfig", menuName = "Crystal/QualitySceneConfig" )]
    public sealed class QualityScene : ScriptableObject {
        
        [SerializeField]
        [SetProperty("EnableReflectionCubemap")]
        private bool enableReflectionCubemap;

        [SerializeField]
        [SetProperty("EnableTopLight")]
        private bool enableTopLight;

        [SerializeField]
        [SetProperty("TopLightRange")]
        private float topLightRange;

        [SerializeField]
        [SetCustomDrawerProperty("ReflectionCubemap")]
        private UnreferenceCubmapField reflectionCubemap = new UnreferenceCubmapField();

        /// <summary>
        /// New assets start with intensity 0.5 and power 1, while the range starts at 0 and the top
        /// light is off.
        /// </summary>
        [SerializeField]
        [SetProperty("TopLightIntensity")]
        private float topLightIntensity = 0.5f;

        [SerializeField]
        [SetProperty("TopLightPower")]
        private float topLightPower = 1;

        public static readonly int QualityObjLayer = CALNORIX.Layers.QualityScene;

        /// <summary>
        /// Starts true, so a newly loaded asset counts as changed; only CleanDirty clears it, so
        /// reading IsDirty alone never resets it.
        /// </summary>
        private bool dirty = true;

        public bool EnableReflectionCubemap{
            get{ return enableReflectionCubemap; }
            set{
                enableReflectionCubemap = value;
                setDirty();
            }
        }
        public UnreferenceCubmapField ReflectionCubemap{
            get{ return reflectionCubemap;}
            set{
                reflectionCubemap = value;
                setDirty();
            }
        }

        public bool EnableTopLight{
            get{ return enableTopLight; }
            set{
                enableTopLight = value;
                setDirty();
            }
        }



        public float TopLightRange{
            get{ return topLightRange;}
            set{
                topLightRange = value;
                setDirty();
            }
        }

        public float TopLightIntensity{
            get{ return topLightIntensity;}
            set{
                topLightIntensity = value;
                setDirty();
            }
        }

        public float TopLightPower{
            get{ return topLightPower;}
            set{
                topLightPower = value;
                setDirty();
            }
        }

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
}
