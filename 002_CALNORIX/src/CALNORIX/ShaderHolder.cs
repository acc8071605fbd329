/*
 * Resolves shaders by name, preferring copies stored in the shaders AssetBundle and falling back
 * to Shader.Find. A lazily created singleton holds three things: the bundle, a name map read from
 * a JSON TextAsset inside the bundle, and a cache of resolved shaders. The bundle and the map load
 * on first use and are retried on later accesses while still missing. Clean drops all three so
 * that the next Find starts over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Nirvana;

namespace CALNORIX
{
    /// <summary>
    /// Used to resolve shader for mobile.
    /// </summary>
    public class ShaderHolder
    {
        private static ShaderHolder p_Singleton;
        private static string bundleName = "shaders";
        private static string bundleMapName = "ShaderBundleMap";

        [Serializable]
        private class BundleMap : ISerializationCallbackReceiver
        {
            [SerializeField]
            private List<Data> data;

            /// <summary>
            /// Built from data after deserialization; when two entries share a shaderName, the
            /// first one wins.
            /// </summary>
            private Dictionary<string, Data> shaderNameLookup = new Dictionary<string, Data>();

            internal string GetAssetName(string shaderName)
            {
                Data d = null;
                if (shaderNameLookup.TryGetValue(shaderName, out d))
                {
                    return d.assetName;
                }
                return null;
            }
            public void OnBeforeSerialize()
            {
            }

            public void OnAfterDeserialize()
            {
                if (data != null)
                {
                    foreach (var d in data)
                    {
                        if (shaderNameLookup.ContainsKey(d.shaderName) == false)
                        {
                            shaderNameLookup.Add(d.shaderName, d);
                        }
                    }
                }
            }

            [Serializable]
            class Data
            {
                [SerializeField]
                internal string assetName;

                [SerializeField]
                internal string shaderName;
            }
        }

        private Dictionary<string, Shader> shaderDic = new Dictionary<string, Shader>();

        private BundleMap bundleMap;

        private AssetBundle shaderBundle;

        private AssetBundle AB
        {
            get
            {
                // The bundle is loaded only once a Manifest exists; until then AB returns null and
                // each access tries again.
                if (shaderBundle == null && AssetManager.Manifest != null)
                {
                    shaderBundle = AssetManager.LoadBundleSync(bundleName);
                }
                return shaderBundle;
            }
        }

        private BundleMap BM
        {
            get
            {
                if (bundleMap == null)
                {
                    TextAsset text = null;
                    if (AB != null)
                    {
                        text = AB.LoadAsset<TextAsset>(bundleMapName);
                    }
                    if (text != null)
                    {
                        // If the bundle or the map asset is missing, bundleMap stays null and the
                        // next access repeats the lookup.
                        bundleMap = JsonUtility.FromJson<BundleMap>(text.text);
                    }
                }
                return bundleMap;
            }
        }

        public static ShaderHolder Singleton()
        {
            if (p_Singleton == null)
            {
                p_Singleton = new ShaderHolder();
            }
            return p_Singleton;
        }

        public Shader Find(string name)
        {
            Shader shader = null;
            if (shaderDic.TryGetValue(name, out shader) == false)
            {
                // Results are cached only when the bundle exists. Without the bundle, every call
                // goes to Shader.Find again. With it, even a null result is stored, so a missing
                // shader keeps returning null until Clean.
                bool cacheShader = false;
                if (AB == null)
                {
                    shader = Shader.Find(name);
                }
                else
                {
                    cacheShader = true;
                    // The map turns the requested name into the asset name inside the bundle. An
                    // unmapped name or a failed load falls back to Shader.Find.
                    string shaderName = BM != null ? BM.GetAssetName(name) : null;
                    if (string.IsNullOrEmpty(shaderName) == false)
                    {
                        shader = AB.LoadAsset<Shader>(shaderName);
                    }
                    if (shader == null)
                    {
                        shader = Shader.Find(name);
                    }
                }
                if (cacheShader)
                {
                    shaderDic.Add(name, shader);
                }
            }
            return shader;
        }

        public void Clean()
        {
            // Only the references are dropped here; the next AB and BM access loads the bundle and
            // the map again.
            shaderBundle = null;
            shaderDic.Clear();
            bundleMap = null;
        }
    }
}
