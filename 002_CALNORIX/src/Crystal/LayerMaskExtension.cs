/*
 * Layer masks built from layer numbers, and a layer test on a mask.
 */
using UnityEngine;

namespace Crystal
{
    public static class LayerMaskExtension
    {
        public static int GetMask(params int[] layers)
        {
            int mask = 0;
            foreach (int layer in layers)
            {
                mask |= 1 << layer;
            }
            return mask;
        }

        public static bool Contains(this LayerMask mask, int layer)
        {
            return (mask.value & (1 << layer)) != 0;
        }
    }
}
