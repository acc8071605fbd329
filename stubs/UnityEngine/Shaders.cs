// Stand-in for the Unity engine's shaders. No renderer: a shader is its name. A ".shader" file in a
// bundle loads as the shader that its source names (`Shader "Group/Name" { ... }`); Shader.Find finds,
// by that name, a shader the player includes (Shader.Include, called by the host) or one loaded from a
// bundle that is still alive.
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
