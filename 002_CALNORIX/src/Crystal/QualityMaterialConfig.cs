/*
 * Maps quality names to material references and hands them out asynchronously. The name table is
 * built lazily from two parallel serialized arrays. GetMaterial reports the result through a
 * callback that also carries the requested name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Crystal
{
    [CreateAssetMenu(fileName = "QualityMaterialConfig", menuName = "Crystal/QualityMaterialConfig" )]
    public class QualityMaterialConfig : ScriptableObject{
        [SerializeField]
        private string[] matKeys;
        
        [SerializeField]
        private UnreferenceMaterialField[] matValues;

        private Dictionary< string, UnreferenceMaterialField> lookup;

        private Dictionary< string, UnreferenceMaterialField> Lookup{
            get{
                if(lookup == null){
                    lookup = new Dictionary<string, UnreferenceMaterialField>();
                    if(matKeys != null && matValues != null){
                        // Stops at the shorter array, so extra keys or values are ignored; null
                        // arrays give an empty table, and a repeated key makes Add throw.
                        for(int i = 0; i != matKeys.Length && i != matValues.Length; ++i){
                            lookup.Add(matKeys[i], matValues[i]);
                        }
                    }
                }
                return lookup;
            }
        }

        /// <summary>
        /// An unknown name invokes the callback at once with a null material; a known one defers to
        /// the field's loader. Passing qualityName back lets callers drop results that arrive after
        /// they asked for another quality.
        /// </summary>
        public void GetMaterial( string qualityName, Action< string, Material> asynGet){
            UnreferenceMaterialField fields = null;
            if(Lookup.TryGetValue(qualityName, out fields)){
                fields.GetAsset(mat=>{
                    asynGet(qualityName, mat);
                });
                return;
            }
             asynGet(qualityName, null);
        }

    }
}
