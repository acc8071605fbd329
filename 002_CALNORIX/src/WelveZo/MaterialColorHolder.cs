/*
 * On Awake, copies one colour into the renderer's instanced material as both the main colour and
 * "_TintColor", then removes only this component.
 */
using UnityEngine;

namespace WelveZo
{
    public class MaterialColorHolder : MonoBehaviour {
        public Color color = Color.white;
    	// Use this for initialization
    	void Awake () {
            Renderer renderer = gameObject.GetComponent<Renderer>();
            if (renderer != null)
            {
                renderer.material.color = color;
                renderer.material.SetColor("_TintColor", color);
            }
            GameObject.Destroy(this);
    	}
    }
}
