/*
 * Lua bindings that read and assign a Renderer's materials by component handle. In Unity, material
 * and materials give this renderer its own material instances. sharedMaterial and sharedMaterials
 * read and write the assets that other renderers may also use. The index setters copy the current
 * array, pad it, replace one entry and assign the whole array back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace WelveZo
{
    public class RendererToLua : ComponentToLua<Renderer>
    {
        public static void SetMaterial(int comHandle, Material mat)
        {
            Renderer renderer = GetCom(comHandle);
            if (renderer != null)
            {
                renderer.material = mat;

            }
        }
        public static void SetMaterialAtIndex(int comHandle, Material mat, int index)
        {
            Renderer renderer = GetCom(comHandle);
            Material[] materials =renderer.materials;
            List<Material> list = materials.ToList();
            // Pads with nulls up to index: two materials and index 3 give [m0, m1, null, mat].
            while (list.Count <= index)
            {
                list.Add(null);
            }
            list[index] = mat;
            renderer.materials =  list.ToArray();
        }
        public static void SetSharedMaterial(int comHandle, Material mat)
        {
            Renderer renderer = GetCom(comHandle);
            if (renderer != null)
            {
                renderer.sharedMaterial = mat;

            }
        }
        public static void SetSharedMaterialAtIndex(int comHandle, Material mat, int index)
        {
            Renderer renderer = GetCom(comHandle);
            Material[] materials = renderer.sharedMaterials;
            // Same padding as SetMaterialAtIndex, applied to the shared materials.
            List<Material> list = materials.ToList();
            while (list.Count <= index)
            {
                list.Add(null);
            }
            list[index] = mat;
            renderer.sharedMaterials = list.ToArray();
        }
        public static Material GetMaterial(int comHandle)
        {
            Renderer renderer = GetCom(comHandle);
            if (renderer == null)
            {
                return null;
            }
            return renderer.material;
        }
        public static Material GetMaterialAtIndex(int comHandle, int index)
        {
            Renderer renderer = GetCom(comHandle);
            Material[] materials = renderer.materials;
            // An index past the end returns null.
            if (materials != null && materials.Length > index)
            {
                return materials[index];
            }
            return null;
        }
        public static Material GetSharedMaterial(int comHandle)
        {
            Renderer renderer = GetCom(comHandle);
            if (renderer == null)
            {
                return null;
            }
            return renderer.sharedMaterial;
        }
        public static Material GetSharedMaterialAtIndex(int comHandle, int index)
        {
            Renderer renderer = GetCom(comHandle);
            Material[] materials = renderer.sharedMaterials;
            if (materials != null && materials.Length > index)
            {
                return materials[index];
            }
            return null;
        }
    }
}
