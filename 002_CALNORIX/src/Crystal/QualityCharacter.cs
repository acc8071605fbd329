/*
 * Editable asset for character quality options: whether a reflection cubemap is enabled, and which
 * cubemap. Its setters mark a dirty flag that consumers clear with CleanDirty. QualityObjLayer
 * fixes the layer number at 9, against 8 in QualityScene.
 */
using UnityEngine;

namespace Crystal
{
    [CreateAssetMenu(fileName = "QualityCharacterConfig", menuName = "Crystal/QualityCharacterConfig" )]
    public class QualityCharacter : ScriptableObject {
        
        [SerializeField]
        [SetProperty("EnableReflectionCubemap")]
        private bool enableReflectionCubemap;

        [SerializeField]
        [SetCustomDrawerProperty("ReflectionCubemap")]
        private UnreferenceCubmapField reflectionCubemap = new UnreferenceCubmapField();

        public static readonly int QualityObjLayer = CALNORIX.Layers.QualityRole;

        /// <summary>
        /// Starts true, so a freshly loaded config counts as changed until a consumer calls
        /// CleanDirty.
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
