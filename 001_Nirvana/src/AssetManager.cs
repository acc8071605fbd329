/*
 * Loads asset bundles, the assets in them and the levels they hold. Bundles are listed by a manifest
 * (one line per bundle: its name, its hash, then the bundles it depends on) that sits with the bundles
 * under StreamingAssets/<manifest name>/. A bundle is loaded after its dependencies and stays loaded
 * until it is unloaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Nirvana
{
    /// <summary>
    /// The bundle list of a manifest: each bundle's hash and direct dependencies.
    /// </summary>
    public class BundleManifest
    {
        private readonly Dictionary<string, string> hashes = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

        public static BundleManifest Parse(string text)
        {
            var manifest = new BundleManifest();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                manifest.hashes[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty;
                manifest.dependencies[parts[0]] = parts.Length > 2 ? parts[2..] : new string[0];
            }
            return manifest;
        }

        public string[] GetAllAssetBundles()
        {
            return new List<string>(hashes.Keys).ToArray();
        }

        public bool Contains(string bundleName)
        {
            return hashes.ContainsKey(bundleName);
        }

        public string GetAssetBundleHash(string bundleName)
        {
            string hash;
            return hashes.TryGetValue(bundleName, out hash) ? hash : null;
        }

        public string[] GetDirectDependencies(string bundleName)
        {
            string[] deps;
            return dependencies.TryGetValue(bundleName, out deps) ? deps : new string[0];
        }
    }

    public class WaitLoadObject : CustomYieldInstruction
    {
        internal bool done;
        internal Object asset;

        public string Error { get; internal set; }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public Object GetObject()
        {
            return asset;
        }
    }

    public class WaitLoadLevel : CustomYieldInstruction
    {
        internal bool done;

        public string Error { get; internal set; }

        public override bool keepWaiting
        {
            get { return !done; }
        }
    }

    public static class AssetManager
    {
        private static readonly Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();
        private static readonly Dictionary<string, long> bundleSizes = new Dictionary<string, long>();
        private static string manifestName = string.Empty;

        public static BundleManifest Manifest { get; private set; }

        public static bool HasManifest
        {
            get { return Manifest != null; }
        }

        public static bool IgnoreHashCheck { get; set; }

        /// <summary>
        /// The folder of the bundles that ship with the player.
        /// </summary>
        private static string LocalPath
        {
            get { return Path.Combine(Application.streamingAssetsPath, manifestName); }
        }

        private static string BundlePath(string bundleName)
        {
            return Path.Combine(LocalPath, bundleName);
        }

        public static IEnumerator Dispose()
        {
            foreach (AssetBundle bundle in loadedBundles.Values)
            {
                bundle.Unload(true);
            }
            loadedBundles.Clear();
            bundleSizes.Clear();
            Manifest = null;
            yield return null;
        }

        public static IEnumerator LoadLocalManifest(string name)
        {
            manifestName = name;
            string path = Path.Combine(LocalPath, name);
            if (!File.Exists(path))
            {
                Debug.LogError("Load manifest failed: " + path + " does not exist.");
                yield break;
            }
            Manifest = BundleManifest.Parse(File.ReadAllText(path));
            yield return null;
        }

        /// <summary>
        /// Reads the size of every local bundle that the manifest lists.
        /// </summary>
        public static void LoadLocalBundleFileInfo()
        {
            bundleSizes.Clear();
            if (Manifest == null)
            {
                return;
            }
            foreach (string bundleName in Manifest.GetAllAssetBundles())
            {
                string dir = BundlePath(bundleName);
                if (!Directory.Exists(dir))
                {
                    continue;
                }
                long size = 0;
                foreach (string file in Directory.GetFiles(dir))
                {
                    size += new FileInfo(file).Length;
                }
                bundleSizes[bundleName] = size;
            }
        }

        public static AssetBundle LoadBundleSync(string bundleName)
        {
            AssetBundle bundle;
            if (loadedBundles.TryGetValue(bundleName, out bundle))
            {
                return bundle;
            }
            if (Manifest != null)
            {
                foreach (string dep in Manifest.GetDirectDependencies(bundleName))
                {
                    LoadBundleSync(dep);
                }
            }
            bundle = AssetBundle.LoadFromFile(BundlePath(bundleName));
            if (bundle == null)
            {
                Debug.LogError("Load asset bundle failed: " + bundleName);
                return null;
            }
            loadedBundles.Add(bundleName, bundle);
            return bundle;
        }

        public static Object LoadObjectSync(string bundleName, string assetName, Type type)
        {
            AssetBundle bundle = LoadBundleSync(bundleName);
            return bundle == null ? null : bundle.LoadAsset(assetName, type);
        }

        public static Object LoadObjectSync(AssetID assetID, Type type)
        {
            return LoadObjectSync(assetID.BundleName, assetID.AssetName, type);
        }

        public static WaitLoadObject LoadObject(string bundleName, string assetName, Type type)
        {
            var wait = new WaitLoadObject();
            Scheduler.RunCoroutine(LoadObjectAsync(wait, bundleName, assetName, type));
            return wait;
        }

        public static WaitLoadObject LoadObject(AssetID assetID, Type type)
        {
            return LoadObject(assetID.BundleName, assetID.AssetName, type);
        }

        private static IEnumerator LoadObjectAsync(WaitLoadObject wait, string bundleName, string assetName, Type type)
        {
            yield return null;
            wait.asset = LoadObjectSync(bundleName, assetName, type);
            if (wait.asset == null)
            {
                wait.Error = "Load object failed: " + bundleName + ":" + assetName;
            }
            wait.done = true;
        }

        public static WaitLoadLevel LoadLevel(string bundleName, string levelName, LoadSceneMode mode = LoadSceneMode.Single, bool isAsync = false)
        {
            var wait = new WaitLoadLevel();
            Scheduler.RunCoroutine(LoadLevelAsync(wait, bundleName, levelName, mode));
            return wait;
        }

        public static WaitLoadLevel LoadLevel(AssetID assetID, LoadSceneMode mode = LoadSceneMode.Single, bool isAsync = false)
        {
            return LoadLevel(assetID.BundleName, assetID.AssetName, mode, isAsync);
        }

        private static IEnumerator LoadLevelAsync(WaitLoadLevel wait, string bundleName, string levelName, LoadSceneMode mode)
        {
            AssetBundle bundle = LoadBundleSync(bundleName);
            if (bundle == null)
            {
                wait.Error = "Can not load asset bundle: " + bundleName;
            }
            else if (!bundle.HasScene(levelName))
            {
                wait.Error = "Asset bundle " + bundleName + " has no level " + levelName;
            }
            else
            {
                AsyncOperation operation = SceneManager.LoadSceneAsync(levelName, mode);
                if (operation == null)
                {
                    wait.Error = "Can not load level " + levelName;
                }
                else
                {
                    yield return operation;
                }
            }
            wait.done = true;
        }
    }
}
