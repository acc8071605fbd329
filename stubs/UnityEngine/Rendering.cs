// Stand-in for the Unity engine's render state: ambient light, material property blocks, cube maps,
// Graphics.Blit and the image effects of cameras. Nothing is drawn: each keeps the values it is given
// so that a run can read them back. At the end of each frame (after LateUpdate) every enabled camera
// passes its image through the OnRenderImage(source, destination) of its enabled behaviours, as the
// engine's image effects do; Graphics.blits lists the latest blits, each with a copy of its material.
// In a bundle a ".cubemap" file loads as a Cubemap (no pixels) and a ".mat" file as a Material of the
// shader that its text names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1);
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();

        public bool isEmpty => m_Values.Count == 0;
        public void Clear() { m_Values.Clear(); }
        internal void CopyTo(MaterialPropertyBlock other) { other.m_Values.Clear(); foreach (var v in m_Values) other.m_Values[v.Key] = v.Value; }

        /// <summary>Colours and vectors are both four floats, as on the GPU.</summary>
        public void SetColor(int id, Color value) { m_Values[id] = new Vector4(value.r, value.g, value.b, value.a); }
        public void SetFloat(int id, float value) { m_Values[id] = value; }
        public void SetMatrix(int id, Matrix4x4 value) { m_Values[id] = value; }
        /// <summary>A null texture is refused, as by the engine.</summary>
        public void SetTexture(int id, Texture value) { if (value == null) throw new ArgumentNullException(nameof(value)); m_Values[id] = value; }
        public void SetVector(int id, Vector4 value) { m_Values[id] = value; }
        T Get<T>(int id) => m_Values.TryGetValue(id, out object v) && v is T t ? t : default;
        public Color GetColor(int id) { Vector4 v = Get<Vector4>(id); return new Color(v.x, v.y, v.z, v.w); }
        public float GetFloat(int id) => Get<float>(id);
        public Matrix4x4 GetMatrix(int id) => Get<Matrix4x4>(id);
        public Texture GetTexture(int id) => Get<Texture>(id);
        public Vector4 GetVector(int id) => Get<Vector4>(id);
        /// <summary>Whether the block holds a value for the id (the engine asks per kind; one set serves all here).</summary>
        public bool HasProperty(int id) => m_Values.ContainsKey(id);
    }

    public static class Graphics
    {
        public struct BlitCommand
        {
            public Texture source;
            public RenderTexture destination;
            /// <summary>A copy of the material as it was at the blit (null for a plain copy).</summary>
            public Material material;
            public int pass;
        }

        const int KeptBlits = 64;
        static readonly List<BlitCommand> s_Blits = new List<BlitCommand>();
        /// <summary>The latest blits, oldest first (not in the engine; what a frame debugger shows).</summary>
        public static IReadOnlyList<BlitCommand> blits => s_Blits;

        public static void Blit(Texture source, RenderTexture dest) { Record(source, dest, null, -1); }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
        {
            if (mat == null) throw new ArgumentNullException(nameof(mat));
            Record(source, dest, new Material(mat), pass);
        }
        static void Record(Texture source, RenderTexture dest, Material mat, int pass)
        {
            if (s_Blits.Count == KeptBlits) s_Blits.RemoveAt(0);
            s_Blits.Add(new BlitCommand { source = source, destination = dest, material = mat, pass = pass });
        }

        /// <summary>Each enabled camera's image effects, in component order, after LateUpdate: the first
        /// reads the camera's image, each writes a temporary texture the next one reads, the last writes the
        /// camera's target texture (null: the screen).</summary>
        internal static void RenderCameras()
        {
            foreach (Camera cam in Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).OrderBy(c => c.depth))
            {
                var effects = new List<(MonoBehaviour mb, MethodInfo m)>();
                foreach (MonoBehaviour mb in cam.GetComponents<MonoBehaviour>())
                {
                    MethodInfo m = mb.isActiveAndEnabled ? Engine.FindMethod(mb.GetType(), "OnRenderImage", 2) : null;
                    if (m != null) effects.Add((mb, m));
                }
                if (effects.Count == 0) continue;
                RenderTexture source = RenderTexture.GetTemporary(cam.pixelWidth, cam.pixelHeight, 24);
                for (int i = 0; i < effects.Count; i++)
                {
                    RenderTexture dest = i == effects.Count - 1 ? cam.targetTexture : RenderTexture.GetTemporary(cam.pixelWidth, cam.pixelHeight, 24);
                    try { effects[i].m.Invoke(effects[i].mb, new object[] { source, dest }); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    RenderTexture.ReleaseTemporary(source);
                    source = dest;
                }
            }
        }
    }

    /// <summary>A cube map (no pixels).</summary>
    public class Cubemap : Texture
    {
#pragma warning disable CA2255 // a library initialiser on purpose: the loaders must be there before any bundle loads
        [ModuleInitializer]
        internal static void RegisterLoaders()
        {
            AssetBundle.Loaders[".cubemap"] = (file, type) => new Cubemap();
            AssetBundle.Loaders[".mat"] = (file, type) => new Material(Shader.Find(File.ReadAllText(file).Trim()));
        }
#pragma warning restore CA2255
    }
}
