/*
 * Sets a texture as the main texture of the Renderer on the same GameObject, ignoring calls when
 * Awake found no material.
 */
using UnityEngine;

namespace CALNORIX
{
    [RequireComponent(typeof(Renderer))]
    public class IconRender : MonoBehaviour
    {
        private Renderer renderer;
        private Material material;

        void Awake()
        {
            renderer = this.transform.GetComponent<Renderer>();
            if (renderer != null)
            {
                material = renderer.material;
            }
        }

        public void SetIcon(Texture mainTex)
        {
            if (material == null)
            {
                return;
            }
            // Awake's cached material only serves as the check; the texture is set through
            // renderer.material.
            renderer.material.mainTexture = mainTex;
        }
    }
}
