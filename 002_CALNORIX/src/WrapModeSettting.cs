/*
 * Sets the wrap mode on the texture asset itself whenever this is enabled, so every user of that
 * texture sees the change.
 */
using UnityEngine;

//用于设置UGUI中Image的WrapMode
public class WrapModeSettting : MonoBehaviour {
    public Texture2D targetTex;
    public bool repeat = false;
    void OnEnable()
    {
        if (!repeat)
        {
            targetTex.wrapMode = TextureWrapMode.Clamp;
        }
        else
        {
            targetTex.wrapMode = TextureWrapMode.Repeat;
        }
    }
}
