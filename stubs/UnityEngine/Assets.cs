// Stand-in for the Unity engine's asset bundles, textures and fonts. A bundle is a folder; an asset is
// a file in it: text/json/bytes/lua/xml/csv files load as TextAsset, png/jpg as Texture2D (decoded with
// StbImageSharp), .prefab as a blank GameObject of that name (no art; what Engine.RegisterPrefab says
// it holds), .asset as a ScriptableObject from its JSON (Json.cs), and "<level>.unity" marks a level
// that the host registered with Engine.RegisterScene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly string m_Path;
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> m_Loading = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        AssetBundle(string path) { m_Path = path; name = Path.GetFileName(path); }

        /// <summary>Extra loaders by file extension (with the dot), for asset kinds that other parts of the stand-in add.</summary>
        public static readonly Dictionary<string, Func<string, Type, Object>> Loaders = new Dictionary<string, Func<string, Type, Object>>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle LoadFromFile(string path) => Directory.Exists(path) ? new AssetBundle(path) : null;

        /// <summary>The files of the assets of that name (several when they differ by kind), in name order.</summary>
        IEnumerable<string> FindFiles(string assetName)
        {
            if (m_Destroyed || !Directory.Exists(m_Path)) yield break;
            string wanted = Path.GetFileName(assetName);
            foreach (string f in Directory.GetFiles(m_Path).OrderBy(f => f, StringComparer.Ordinal))
            {
                string fn = Path.GetFileName(f);
                if (fn.Equals(wanted, StringComparison.OrdinalIgnoreCase) ||
                    Path.GetFileNameWithoutExtension(fn).Equals(wanted, StringComparison.OrdinalIgnoreCase))
                    if (!fn.EndsWith(".unity", StringComparison.OrdinalIgnoreCase)) yield return f;
            }
        }

        public bool Contains(string assetName) => FindFiles(assetName).Any();
        public bool isStreamedSceneAssetBundle => !m_Destroyed && Directory.GetFiles(m_Path, "*.unity").Length > 0;
        public string[] GetAllScenePaths() => Directory.GetFiles(m_Path, "*.unity").Select(Path.GetFileNameWithoutExtension).ToArray();
        public string[] GetAllAssetNames() => Directory.GetFiles(m_Path).Where(f => !f.EndsWith(".unity")).Select(f => Path.GetFileName(f).ToLowerInvariant()).ToArray();

        public T LoadAsset<T>(string assetName) where T : Object => LoadAsset(assetName, typeof(T)) as T;
        public Object LoadAsset(string assetName) => LoadAsset(assetName, typeof(Object));
        /// <summary>The asset of that name that is of the type asked, as the engine gives it. An asset being
        /// loaded is not a candidate for its own references (an AudioItem "bell" naming its clip "bell").</summary>
        public Object LoadAsset(string assetName, Type type)
        {
            foreach (string file in FindFiles(assetName))
            {
                if (!m_Loaded.TryGetValue(file, out Object asset) || !asset)
                {
                    if (!m_Loading.Add(file)) continue;
                    try { asset = Load(file, type); }
                    finally { m_Loading.Remove(file); }
                    if (asset == null) continue;
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    m_Loaded[file] = asset;
                }
                if (type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        Object Load(string file, Type type)
        {
            string ext = Path.GetExtension(file);
            if (Loaders.TryGetValue(ext, out var loader)) return loader(file, type);
            switch (ext.ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg":
                    var tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(file));
                    return tex;
                case ".asset":
                    return JsonUtility.ReadAsset(File.ReadAllText(file), type, LoadAsset);
                case ".prefab":
                    var go = new GameObject(Path.GetFileNameWithoutExtension(file));
                    Engine.RemoveRoot(go);
                    Engine.BuildPrefab(go);
                    return go;
                default:
                    return new TextAsset(File.ReadAllBytes(file));
            }
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_Loaded.Values) if (o) o.DestroyNow();
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
            m_Pixels = new Color[width * height];
        }

        /// <summary>Decodes PNG or JPG data and takes its size; rows are stored bottom-up, as in Unity. As there, a JPG
        /// gives an RGB24 texture, which keeps no alpha (a pixel set on it is opaque).</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { width = height = 8; m_Pixels = new Color[64]; return false; }
            width = img.Width; height = img.Height; format = data[0] == 0xFF && data[1] == 0xD8 ? TextureFormat.RGB24 : TextureFormat.RGBA32;
            m_Pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int s = ((height - 1 - y) * width + x) * 4;
                    m_Pixels[y * width + x] = new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
                }
            return true;
        }

        public Color GetPixel(int x, int y) => m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (format == TextureFormat.RGB24) c.a = 1f; if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])m_Pixels.Clone();
        public void SetPixels(Color[] colors) { Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }
        public void Apply() { }

        /// <summary>Bilinear sample at normalized (u, v), texel centres at (i + 0.5) / size, wrapped by wrapMode.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
            float tx = fx - x0, ty = fy - y0;
            Color Texel(int x, int y) => m_Pixels[Wrap(y, height) * width + Wrap(x, width)];
            Color bottom = Color.Lerp(Texel(x0, y0), Texel(x0 + 1, y0), tx);
            Color top = Color.Lerp(Texel(x0, y0 + 1), Texel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }
        int Wrap(int i, int size) => wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(i, 0, size - 1) : ((i % size) + size) % size;

        // RGBA bytes, rows top-down as image files store them.
        byte[] Rgba()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = m_Pixels[y * width + x];
                    int d = ((height - 1 - y) * width + x) * 4;
                    data[d] = c.r; data[d + 1] = c.g; data[d + 2] = c.b; data[d + 3] = c.a;
                }
            return data;
        }
        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(Rgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }
        public byte[] EncodeToJPG() => EncodeToJPG(75);
        public byte[] EncodeToJPG(int quality)
        {
            var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WriteJpg(Rgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
            return ms.ToArray();
        }
    }

    public class Font : Object
    {
        readonly HashSet<char> m_Characters = new HashSet<char>();
        public void RequestCharactersInTexture(string characters) { foreach (char c in characters) m_Characters.Add(c); }
        public bool HasCharacter(char c) => m_Characters.Contains(c);
    }
}
