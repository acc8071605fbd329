// Stand-in for the Unity engine's mesh and skinned mesh renderers, the camera's skybox, a particle
// system's shape module, and the material properties that the objects code sets (by name, or by the
// id of Shader.PropertyToID): floats, ints, the main colour and texture, a texture's offset and scale
// (kept as "<name>_ST", scale then offset, as the engine does). Nothing is drawn: each keeps what it
// is given.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        Transform[] m_Bones = new Transform[0];
        /// <summary>A copy each way, as the engine gives and takes it.</summary>
        public Transform[] bones { get => (Transform[])m_Bones.Clone(); set => m_Bones = value == null ? new Transform[0] : (Transform[])value.Clone(); }
        public Transform rootBone { get; set; }
        public Mesh sharedMesh { get; set; }
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public sealed partial class ParticleSystem
    {
        Mesh m_ShapeMesh;
        MeshRenderer m_ShapeMeshRenderer;
        SkinnedMeshRenderer m_ShapeSkinnedMeshRenderer;

        public ShapeModule shape => new ShapeModule(this);

        /// <summary>Where particles are emitted from: a mesh, or the mesh of a renderer.</summary>
        public struct ShapeModule
        {
            readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }
            public Mesh mesh { get => m_System.m_ShapeMesh; set => m_System.m_ShapeMesh = value; }
            public MeshRenderer meshRenderer { get => m_System.m_ShapeMeshRenderer; set => m_System.m_ShapeMeshRenderer = value; }
            public SkinnedMeshRenderer skinnedMeshRenderer { get => m_System.m_ShapeSkinnedMeshRenderer; set => m_System.m_ShapeSkinnedMeshRenderer = value; }
        }
    }

    public partial class Material
    {
        public float GetFloat(string name) => Get<float>(name);
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        /// <summary>Ints are kept as floats, as on the GPU.</summary>
        public void SetInt(string name, int value) { m_Properties[name] = (float)value; }
        public int GetInt(string name) => (int)Get<float>(name);

        public void SetFloat(int id, float value) => SetFloat(Shader.IDToName(id), value);
        public void SetInt(int id, int value) => SetInt(Shader.IDToName(id), value);
        public void SetColor(int id, Color value) => SetColor(Shader.IDToName(id), value);
        public void SetVector(int id, Vector4 value) => SetVector(Shader.IDToName(id), value);
        public void SetTexture(int id, Texture value) => SetTexture(Shader.IDToName(id), value);

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => Get<Texture>("_MainTex"); set => m_Properties["_MainTex"] = value; }

        Vector4 ST(string name) => m_Properties.TryGetValue(name + "_ST", out object v) ? (Vector4)v : new Vector4(1, 1, 0, 0);
        public Vector2 GetTextureScale(string name) { Vector4 st = ST(name); return new Vector2(st.x, st.y); }
        public Vector2 GetTextureOffset(string name) { Vector4 st = ST(name); return new Vector2(st.z, st.w); }
        public void SetTextureScale(string name, Vector2 value) { Vector4 st = ST(name); m_Properties[name + "_ST"] = new Vector4(value.x, value.y, st.z, st.w); }
        public void SetTextureOffset(string name, Vector2 value) { Vector4 st = ST(name); m_Properties[name + "_ST"] = new Vector4(st.x, st.y, value.x, value.y); }
    }
}
