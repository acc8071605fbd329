/*
 * Lets other code change one renderer's material at runtime: its shader properties, textures and
 * shader. Awake grabs the material from the Renderer on the same object, and SetMaterial or
 * RefreshMaterial can later swap the target. Every setter does nothing while no material is held,
 * so calls made before a material exists are silently lost.
 */
using UnityEngine;

namespace WelveZo
{
    [RequireComponent(typeof(Renderer))]
    public class MaterialProperty : MonoBehaviour
    {
        /// <summary>
        /// All setters write to this material. It stays null until Awake or SetMaterial runs, and
        /// becomes null again if RefreshMaterial finds no Renderer.
        /// </summary>
        Material material;


        void Awake()
        {
            RefreshMaterial();
        }

        public void RefreshMaterial()
        {
            Renderer r = transform.GetComponent<Renderer>();

            if (r != null)
            {
                // Renderer.material gives this renderer its own material instance, so the changes
                // below don't reach the shared asset or other renderers using it.
                material = r.material;
            }
            else
            {
                material = null;
            }
        }

        /// <summary>
        /// Points the setters at a caller-supplied material instead; a later RefreshMaterial
        /// switches back to the renderer's material.
        /// </summary>
        public void SetMaterial(Material mat)
        {
            material = mat;
        }

        public void SetVector(string propertyName, Vector4 vector)
        {
            if (material != null)
            {
                material.SetVector(propertyName, vector);
            }
        }

        /// <summary>
        /// The int overloads take ids from Shader.PropertyToID, which skips the string-to-id lookup
        /// on each call.
        /// </summary>
        public void SetVector(int propertyId, Vector4 vector)
        {
            if (material != null)
            {
                material.SetVector(propertyId, vector);
            }
        }

        public void SetFloat(string propertyName, float value)
        {
            if (material != null)
            {
                material.SetFloat(propertyName, value);
            }
        }

        public void SetFloat(int propertyId, float value)
        {
            if (material != null)
            {
                material.SetFloat(propertyId, value);
            }
        }

        public void SetInt(int propertyId, int value)
        {
            if (material != null)
            {
                material.SetInt(propertyId, value);
            }
        }

        public void SetInt(string propertyName, int value)
        {
            if (material != null)
            {
                material.SetInt(propertyName, value);
            }
        }

        public void SetMainTexture(Texture tex)
        {
            if (material != null)
            {
                material.mainTexture = tex;
            }
        }

        public Texture GetMainTexture()
        {
            if (material != null)
            {
                return material.mainTexture;
            }

            return null;
        }

        public void SetTexture(int propertyId, Texture texture)
        {
            if (material != null)
            {
                material.SetTexture(propertyId, texture);
            }
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            if (material != null)
            {
                material.SetTexture(propertyName, texture);
            }
        }

        public void SetColor(int propertyId, Color color)
        {
            if (material != null)
            {
                material.SetColor(propertyId, color);
            }
        }

        public void SetColor(string propertyName, Color color)
        {
            if (material != null)
            {
                material.SetColor(propertyName, color);
            }
        }

        public void SetShader(string shaderName)
        {
            if (material != null)
            {
                material.shader = CALNORIX.ShaderHolder.Singleton().Find(shaderName);
            }
        }
    }
}
