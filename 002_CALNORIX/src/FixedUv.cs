/*
 * Applies fixed texture tiling and offset to one of the renderer's materials when the object
 * starts; Refresh can be called again after the fields change.
 */
using UnityEngine;

public class FixedUv : MonoBehaviour {
    
    [SerializeField]
    int materialIndex = 0;
    [SerializeField]
    string texName = "_MainTex";
    [SerializeField]
    Vector2 uvTiling = Vector2.one;
    [SerializeField]
    Vector2 uvOffset = Vector2.zero;
    // Use this for initialization

    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        Material mat;
        if (materialIndex == 0)
            mat = GetComponent<Renderer>().material;
        else
            mat = GetComponent<Renderer>().materials[materialIndex];

        // Values equal to the defaults are skipped, so the material keeps its own offset or scale.
        if (uvOffset != Vector2.zero)
            mat.SetTextureOffset(texName, uvOffset);

        if (uvTiling != Vector2.one)
            mat.SetTextureScale(texName, uvTiling);
    } 
}
