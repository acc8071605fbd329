// Stand-in for the Unity engine's materials and renderers. Nothing is drawn: a material keeps its
// shader, render queue and property values; a renderer keeps its materials and a copy of its property
// block. A material has the properties its shader declares; the stand-in's shaders declare none, so a
// property exists once a value is set (as a material file sets its shader's properties). Reading
// Renderer.materials (or .material) gives the renderer its own copies of its shared materials, once,
// as the engine does.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        internal Renderer m_Instance;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, object> p in source.m_Properties) m_Properties[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        /// <summary>The queue drawn in; the stand-in's shaders sit in the Geometry queue (2000).</summary>
        public int renderQueue { get; set; } = 2000;

        public bool HasProperty(string name) => m_Properties.ContainsKey(name);
        T Get<T>(string name) => m_Properties.TryGetValue(name, out object v) && v is T t ? t : default;
        public Color GetColor(string name) => Get<Color>(name);
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public Vector4 GetVector(string name) => Get<Vector4>(name);
        public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }
        public Texture GetTexture(string name) => Get<Texture>(name);
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        MaterialPropertyBlock m_Block = new MaterialPropertyBlock();

        /// <summary>The renderer keeps a copy of the block's values.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties) { if (properties == null) m_Block.Clear(); else properties.CopyTo(m_Block); }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { m_Block.CopyTo(dest); }
        /// <summary>A copy made by Instantiate keeps a block of its own, with the original's values.</summary>
        internal void OwnBlock() { var block = new MaterialPropertyBlock(); m_Block.CopyTo(block); m_Block = block; }

        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }

        public Material material { get => materials.Length > 0 ? materials[0] : null; set => sharedMaterial = value; }
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    if (m_Materials[i] != null && m_Materials[i].m_Instance != this)
                    {
                        m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)", m_Instance = this };
                    }
                }
                return (Material[])m_Materials.Clone();
            }
            set => sharedMaterials = value;
        }
    }
}
