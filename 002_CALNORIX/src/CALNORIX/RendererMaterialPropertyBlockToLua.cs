/*
 * Lua wrappers that set or remove material properties on a RendererMaterialPropertyBlock
 * component, found by int handle through GetCom. Properties are keyed by an int nameID. There is
 * one Set and one Remove method for each value type (float, color, matrix, vector and texture),
 * plus Clean, which takes no nameID. Every method skips the call when the handle resolves to null,
 * and passes true as the final argument of each call.
 */
using UnityEngine;
using WelveZo;
using Crystal;

namespace CALNORIX
{
    public class RendererMaterialPropertyBlockToLua : ComponentToLua<RendererMaterialPropertyBlock>
    {
        /// <summary>
        /// When GetCom yields null, the call is skipped silently, so Lua gets no error for a
        /// missing component.
        /// </summary>
        public static void SetFloat(int comHandle, int nameID, float value)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.SetFloat(nameID, value, true);
            }
        }

        public static void SetColor(int comHandle, int nameID, Color value)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.SetColor(nameID, value, true);
            }
        }

        public static void SetMatrix(int comHandle, int nameID, Matrix4x4 value)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.SetMatrix(nameID, value, true);
            }
        }

        public static void SetVector(int comHandle, int nameID, Vector4 value)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.SetVector(nameID, value, true);
            }
        }

        public static void SetTexture(int comHandle, int nameID, Texture value)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.SetTexture(nameID, value, true);
            }
        }

        /// <summary>
        /// Removal mirrors SetFloat: the same nameID key, the same null skip and the same true
        /// flag.
        /// </summary>
        public static void RemoveFloat(int comHandle, int nameID)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.RemoveFloat(nameID, true);
            }
        }

        public static void RemoveColor(int comHandle, int nameID)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.RemoveColor(nameID, true);
            }
        }

        public static void RemoveMatrix(int comHandle, int nameID)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.RemoveMatrix(nameID, true);
            }
        }

        public static void RemoveVector(int comHandle, int nameID)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.RemoveVector(nameID, true);
            }
        }

        public static void RemoveTexture(int comHandle, int nameID)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.RemoveTexture(nameID, true);
            }
        }

        /// <summary>
        /// Clean takes no nameID; only the true flag is passed.
        /// </summary>
        public static void Clean(int comHandle)
        {
            RendererMaterialPropertyBlock pb = GetCom(comHandle);

            if (pb != null)
            {
                pb.Clean(true);
            }
        }
    }
}
