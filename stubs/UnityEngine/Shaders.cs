// Stand-in for the Unity engine's shaders. No renderer: a shader is its name. A ".shader" file in a
// bundle loads as the shader that its source names (`Shader "Group/Name" { ... }`); Shader.Find finds,
// by that name, a shader the player includes (Shader.Include, called by the host) or one loaded from a
// bundle that is still alive. The global values and keywords that the code sets stay readable (nothing
// draws with them); a property name maps to one id for the run.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly List<Shader> s_Shaders = new List<Shader>();
        readonly string m_ShaderName;

        Shader(string shaderName) { m_ShaderName = shaderName; s_Shaders.Add(this); }

        /// <summary>The name in the shader's source, whatever its file is called.</summary>
        public override string name { get => m_ShaderName; set { } }

        public static Shader Find(string name)
        {
            s_Shaders.RemoveAll(s => !s);
            return s_Shaders.Find(s => s.m_ShaderName == name);
        }

        public bool isSupported => true;

        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<int, object> s_Globals = new Dictionary<int, object>();
        static readonly HashSet<string> s_Keywords = new HashSet<string>();

        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }
        /// <summary>The name an id stands for (materials keep their values by name).</summary>
        internal static string IDToName(int id) { foreach (KeyValuePair<string, int> p in s_Ids) if (p.Value == id) return p.Key; return "#" + id; }

        /// <summary>Colours and vectors are both four floats, as on the GPU.</summary>
        public static void SetGlobalColor(int id, Color value) { s_Globals[id] = new Vector4(value.r, value.g, value.b, value.a); }
        public static void SetGlobalFloat(int id, float value) { s_Globals[id] = value; }
        public static void SetGlobalMatrix(int id, Matrix4x4 value) { s_Globals[id] = value; }
        public static void SetGlobalTexture(int id, Texture value) { s_Globals[id] = value; }
        public static void SetGlobalVector(int id, Vector4 value) { s_Globals[id] = value; }
        static T Global<T>(string name) => s_Globals.TryGetValue(PropertyToID(name), out object v) && v is T t ? t : default;
        public static Color GetGlobalColor(string name) { Vector4 v = Global<Vector4>(name); return new Color(v.x, v.y, v.z, v.w); }
        public static float GetGlobalFloat(string name) => Global<float>(name);
        public static Matrix4x4 GetGlobalMatrix(string name) => Global<Matrix4x4>(name);
        public static Texture GetGlobalTexture(string name) => Global<Texture>(name);
        public static Vector4 GetGlobalVector(string name) => Global<Vector4>(name);

        public static void EnableKeyword(string keyword) { s_Keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_Keywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) => s_Keywords.Contains(keyword);

        /// <summary>Makes a shader part of the player, as the build's always-included shaders are.</summary>
        public static Shader Include(string name) => Find(name) ?? new Shader(name);

#pragma warning disable CA2255 // a library initialiser on purpose: the loader must be there before any bundle loads
        [ModuleInitializer]
        internal static void RegisterLoader()
        {
            AssetBundle.Loaders[".shader"] = (file, type) =>
            {
                Match m = Regex.Match(File.ReadAllText(file), "^\\s*Shader\\s+\"([^\"]+)\"");
                return m.Success ? new Shader(m.Groups[1].Value) : null;
            };
        }
    }
}
