/*
 * Holds fixed layer indices for quality and collision layers. Thin static wrappers turn layer
 * indices or names into bit masks and convert between layer names and indices.
 */
using UnityEngine;
using Crystal;

namespace CALNORIX
{
    public static class Layers
    {
        //------------ 质量场景 -----------
        public static readonly int QualityScene = 8;

        //------------ 质量角色 ----------
        public static readonly int QualityRole = 9;

        //------------ 碰撞场景----------
        public static readonly int ColliderScene = 13;

        //------------ 碰撞角色----------
        public static readonly int ColliderRole = 14;


        /// <summary>
        /// Masks built from indices come from LayerMaskExtension; the name overload uses Unity's
        /// LayerMask.
        /// </summary>
        public static int GetMask(params int[] layers)
        {
            return LayerMaskExtension.GetMask(layers);
        }

        public static int GetMask(params string[] layerNames)
        {
            //item 0  0x00000001
            //item 31 0x80000000
            //10000000000000000000000000000000
            return LayerMask.GetMask(layerNames);
        }

        public static string LayerToName(int layer)
        {
            return LayerMask.LayerToName(layer);
        }

        /// <summary>
        /// Unity returns -1 for a name that matches no layer.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return LayerMask.NameToLayer(layerName);
        }
    }
}
