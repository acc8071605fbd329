// Stand-in for Unity's Standard Assets image-effect base (PostEffectsBase), in the global namespace
// where the code finds it. The device supports image effects; an effect without a shader is not
// supported and is switched off.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
    protected bool isSupported = true;

    /// <summary>An effect overrides this to build its materials; the base has none to check.</summary>
    public virtual bool CheckResources() { return isSupported; }

    protected bool CheckSupport(bool needDepth)
    {
        isSupported = true;
        return true;
    }

    /// <summary>The given material when it already uses the shader, a new one otherwise; null (and the
    /// effect switched off) without a shader.</summary>
    protected Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
    {
        if (s == null)
        {
            Debug.Log("Missing shader in " + ToString());
            isSupported = false;
            enabled = false;
            return null;
        }
        if (m2Create != null && m2Create.shader == s) return m2Create;
        return new Material(s) { hideFlags = HideFlags.DontSave };
    }

    protected void ReportAutoDisable()
    {
        Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
    }
}
