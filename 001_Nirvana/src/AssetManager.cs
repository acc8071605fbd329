/*
 * Loads asset bundles, the assets in them and the levels they hold, and keeps a download cache of
 * updated bundles. Bundles are listed by a manifest (one line per bundle: its name, its hash, then the
 * bundles it depends on) that sits with the bundles under StreamingAssets/<manifest name>/. A bundle is
 * loaded after its dependencies and stays loaded until it is unloaded or, when an auto release time is
 * set, until it has not been used for that long.
 *
 * Updates come from DownloadingURL: the manifest as <url>/<manifest name>, the bundle file info (one
 * line per bundle: name, size, md5 of its file) as <url>/<manifest name>.fileinfo, and each bundle as
 * one zip file of its folder at <url>/<bundle name>?v=<hash>. A downloaded bundle is checked against
 * the md5 of the file info, unpacked into CachePath/<bundle name>/ and its hash written beside it in
 * <bundle name>.hash. A cached bundle wins over the one under StreamingAssets when its hash is the
 * manifest's, or always when IgnoreHashCheck is set. An async load first downloads the bundles it
 * needs that are found nowhere at the manifest's version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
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
        /// <summary>
        /// The keys of hashes are the set of known bundles: Contains and GetAllAssetBundles read
        /// only this dictionary. Dependencies are kept under the same keys.
        /// </summary>
        private readonly Dictionary<string, string> hashes = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

        /// <summary>
        /// Lines are split on '\n' and trimmed, so "\r\n" files parse too; blank lines and lines
        /// starting with '#' are skipped. For example, "ui abc common shaders" gives hash "abc" and
        /// dependencies [common, shaders]. A line with only a name gets an empty hash. A later line
        /// for the same name overwrites an earlier one.
        /// </summary>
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

        /// <summary>
        /// The order is whatever the dictionary enumerates, not sorted; CalculateVersion and
        /// GetABItemDetails sort the names themselves.
        /// </summary>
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

        /// <summary>
        /// Only the direct dependencies. An unknown bundle gets an empty array rather than null, so
        /// callers loop without a check; CollectDependencies walks the deeper levels.
        /// </summary>
        public string[] GetDirectDependencies(string bundleName)
        {
            string[] deps;
            return dependencies.TryGetValue(bundleName, out deps) ? deps : new string[0];
        }
    }

    /// <summary>
    /// Yielded by a coroutine until LoadObjectAsync sets done; on failure the asset stays null and
    /// Error holds the message.
    /// </summary>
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

    public class WaitLoadBundleFileInfo : CustomYieldInstruction
    {
        internal bool done;

        public string Error { get; internal set; }

        public override bool keepWaiting
        {
            get { return !done; }
        }
    }

    /// <summary>
    /// Error and Progress are read live from the shared Download, so every wait on the same bundle
    /// sees the same state.
    /// </summary>
    public class WaitUpdateAssetBundle : CustomYieldInstruction
    {
        internal AssetManager.Download download;

        public string Error
        {
            get { return download.error; }
        }

        public float Progress
        {
            get { return download.Progress; }
        }

        public override bool keepWaiting
        {
            get { return !download.done; }
        }
    }

    public static class AssetManager
    {
        /// <summary>
        /// Told the progress (0 to 1) of a bundle download each frame while it runs.
        /// </summary>
        public delegate void UpdateDelegate(float progress);

        /// <summary>
        /// fromCache records whether the bundle came from the download cache, which ClearCache
        /// uses. lastUsed is the Time.time of the first load and of each later LoadBundleSync hit,
        /// and AutoRelease measures idleness from it.
        /// </summary>
        private class LoadedBundle
        {
            internal AssetBundle bundle;
            internal bool fromCache;
            internal float lastUsed;
        }

        /// <summary>
        /// size is in bytes. md5 is lowercase hex, or empty when unknown, and then Install skips
        /// the check.
        /// </summary>
        private class BundleFileInfo
        {
            internal long size;
            internal string md5;
        }

        /// <summary>
        /// One HTTP GET running on the thread pool; its fields are read by the main thread once the
        /// task has completed (progress while it runs).
        /// </summary>
        internal class HttpFetch
        {
            internal Task task;
            /// <summary>
            /// progress is written by the thread-pool task and read each frame on the main thread,
            /// hence volatile. data and error are set before the task completes and are read only
            /// after IsCompleted.
            /// </summary>
            internal volatile float progress;
            internal byte[] data;
            internal string error;
        }

        /// <summary>
        /// One per bundle while it is queued or running. The updates and completes lists collect
        /// the listeners of every StartUpdate call that joined it.
        /// </summary>
        internal class Download
        {
            internal string bundleName;
            internal string hash;
            internal HttpFetch fetch;
            internal bool done;
            internal string error;
            internal readonly List<UpdateDelegate> updates = new List<UpdateDelegate>();
            internal readonly List<Action<string>> completes = new List<Action<string>>();

            internal float Progress
            {
                // 1 once done, 0 while still queued with no fetch, otherwise the fetch's fraction.
                // That fraction stays 0 when the server sends no Content-Length.
                get { return done ? 1f : fetch == null ? 0f : fetch.progress; }
            }
        }

        /// <summary>
        /// Drives the downloads and releases the bundles that have not been used for
        /// UnusedBundleAutoReleaseTime seconds.
        /// </summary>
        private class Updater : MonoBehaviour
        {
            private void Update()
            {
                // Downloads are polled before the release pass, so the bundles installed this
                // frame are on disk before anything is unloaded.
                PollDownloads();
                AutoRelease();
            }
        }

        private const string FileInfoSuffix = ".fileinfo";

        /// <summary>
        /// One client is shared by every fetch across threads, and its 30 second timeout turns a
        /// stalled request into an error.
        /// </summary>
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>
        /// Keyed by the resolved name, variant included, as are the downloads and file infos.
        /// </summary>
        private static readonly Dictionary<string, LoadedBundle> loadedBundles = new Dictionary<string, LoadedBundle>();
        private static readonly Dictionary<string, BundleFileInfo> fileInfos = new Dictionary<string, BundleFileInfo>();
        /// <summary>
        /// Holds a bundle only while its download is queued or running. The entry is removed when
        /// the download ends, so a later StartUpdate checks the cache again.
        /// </summary>
        private static readonly Dictionary<string, Download> downloads = new Dictionary<string, Download>();
        private static readonly Queue<Download> pendingDownloads = new Queue<Download>();
        private static readonly List<string> residentPrefixes = new List<string>();
        /// <summary>
        /// Never grows past max(1, DownloadWorkerCount); pendingDownloads hands out the remaining
        /// downloads in FIFO order as slots free up.
        /// </summary>
        private static readonly List<Download> runningDownloads = new List<Download>();
        /// <summary>
        /// Set by LoadLocalManifest, and by a successful remote manifest load. It names the
        /// StreamingAssets folder and the file info file.
        /// </summary>
        private static string manifestName = string.Empty;
        private static string defaultUrlVariant;
        /// <summary>
        /// The manifest that ships with the player. It is kept when a remote manifest replaces
        /// Manifest, so the shipped hashes can be compared with the current ones.
        /// </summary>
        private static BundleManifest localManifest;
        private static Updater updater;

        public static event Action<string> DownloadStartEvent;
        public static event Action<string> DownloadFinishEvent;

        public static BundleManifest Manifest { get; private set; }

        public static bool HasManifest
        {
            get { return Manifest != null; }
        }

        public static bool IgnoreHashCheck { get; set; }

        public static string DownloadingURL { get; set; }

        /// <summary>
        /// Seconds a loaded bundle may go unused before it is unloaded; 0 keeps bundles loaded.
        /// </summary>
        public static float UnusedBundleAutoReleaseTime { get; set; }

        /// <summary>
        /// Whether unloading a bundle also unloads its dependencies that no loaded bundle still needs.
        /// </summary>
        public static bool ReleaseDependenciesBundle { get; set; }

        /// <summary>
        /// StartDownloads treats any value below 1 as 1, so at least one download always runs.
        /// </summary>
        public static int DownloadWorkerCount { get; set; } = 4;

        /// <summary>
        /// Variants tried, in order, for a bundle name that the manifest only lists as name.variant.
        /// </summary>
        public static string[] ActiveVariants { get; set; } = new string[0];

        /// <summary>
        /// The variant taken when none of the active variants is listed for a bundle.
        /// </summary>
        public static string DefualtUrlVariant
        {
            set { defaultUrlVariant = value; }
        }

        /// <summary>
        /// Each cached bundle is the folder CachePath/&lt;name&gt; plus a sibling file
        /// &lt;name&gt;.hash; the saved version also lives here.
        /// </summary>
        public static string CachePath
        {
            get { return Application.persistentDataPath + "/BundleCache"; }
        }

        public static int ABCount
        {
            get { return loadedBundles.Count; }
        }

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

        private static string CacheDir(string bundleName)
        {
            return Path.Combine(CachePath, bundleName);
        }

        private static string Url(string name)
        {
            // Null when no URL is set; Fetch turns a null URL into an already finished fetch with
            // an error.
            if (string.IsNullOrEmpty(DownloadingURL))
            {
                return null;
            }
            // Trailing slashes are trimmed first, so a base URL with or without a final '/' gives
            // one separator before the name.
            return DownloadingURL.TrimEnd('/') + "/" + name;
        }

        /// <summary>
        /// Lowercase hex, to match the file info md5, which ParseFileInfo lowercases.
        /// </summary>
        private static string Md5(byte[] data)
        {
            return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
        }

        /// <summary>
        /// A name listed as is stays unchanged. Otherwise the active variants are tried in order,
        /// then the default one. For example, "ui" with ActiveVariants [hd, sd] and a manifest that
        /// lists only "ui.sd" resolves to "ui.sd". With no manifest, or no match, the name is
        /// returned unchanged.
        /// </summary>
        private static string ResolveName(string bundleName)
        {
            if (Manifest == null || Manifest.Contains(bundleName))
            {
                return bundleName;
            }
            foreach (string variant in ActiveVariants ?? new string[0])
            {
                if (Manifest.Contains(bundleName + "." + variant))
                {
                    return bundleName + "." + variant;
                }
            }
            if (!string.IsNullOrEmpty(defaultUrlVariant) && Manifest.Contains(bundleName + "." + defaultUrlVariant))
            {
                return bundleName + "." + defaultUrlVariant;
            }
            return bundleName;
        }

        private static string CachedHash(string bundleName)
        {
            string file = CacheDir(bundleName) + ".hash";
            // Both the hash file and the folder must exist; a missing either one means not cached.
            if (!File.Exists(file) || !Directory.Exists(CacheDir(bundleName)))
            {
                return null;
            }
            return File.ReadAllText(file).Trim();
        }

        /// <summary>
        /// The folder a bundle loads from: the cache when it holds the manifest's version (or any
        /// version when the hash check is off), else StreamingAssets when it ships that version.
        /// </summary>
        private static string FindBundle(string bundleName, out bool fromCache)
        {
            // For example, with manifest hash "b2" and cached hash "b1", the cache is skipped
            // unless IgnoreHashCheck is set. StreamingAssets is then used only if it ships "b2" or
            // the manifest knows no hash for the bundle. A null result makes DownloadMissing fetch
            // the bundle.
            string hash = Manifest == null ? null : Manifest.GetAssetBundleHash(bundleName);
            string cached = CachedHash(bundleName);
            fromCache = cached != null && (IgnoreHashCheck || cached == hash);
            if (fromCache)
            {
                return CacheDir(bundleName);
            }
            string shipped = localManifest == null ? null : localManifest.GetAssetBundleHash(bundleName);
            if (Directory.Exists(BundlePath(bundleName)) && (IgnoreHashCheck || hash == null || shipped == hash))
            {
                return BundlePath(bundleName);
            }
            return null;
        }

        public static IEnumerator Dispose()
        {
            // Unload(true) also destroys every object loaded from the bundles. Downloads in
            // progress and the cache on disk are left as they are.
            foreach (LoadedBundle loaded in loadedBundles.Values)
            {
                loaded.bundle.Unload(true);
            }
            loadedBundles.Clear();
            fileInfos.Clear();
            // With no manifest, ResolveName returns names unchanged and no dependencies are loaded
            // until a manifest is loaded again.
            Manifest = null;
            localManifest = null;
            yield return null;
        }

        public static IEnumerator LoadLocalManifest(string name)
        {
            // manifestName is set before the existence check, so LocalPath moves to the new folder
            // even when loading fails; the old manifests are kept then.
            manifestName = name;
            string path = Path.Combine(LocalPath, name);
            if (!File.Exists(path))
            {
                Debug.LogError("Load manifest failed: " + path + " does not exist.");
                yield break;
            }
            // Loading locally sets both manifests, so every shipped bundle counts as current until
            // a remote manifest replaces Manifest.
            Manifest = localManifest = BundleManifest.Parse(File.ReadAllText(path));
            yield return null;
        }

        public static IEnumerator LoadRemoteManifest(string name)
        {
            return RemoteManifest(name, null);
        }

        public static void LoadRemoteManifest(string name, Action<string> complete)
        {
            Scheduler.RunCoroutine(RemoteManifest(name, complete));
        }

        /// <summary>
        /// Only Manifest is replaced; localManifest keeps the shipped hashes that FindBundle
        /// compares with it. On failure Manifest stays as it was and the error goes to complete.
        /// </summary>
        private static IEnumerator RemoteManifest(string name, Action<string> complete)
        {
            HttpFetch fetch = Fetch(Url(name));
            // Polls the pool task once a frame instead of blocking the main thread.
            while (!fetch.task.IsCompleted)
            {
                yield return null;
            }
            if (fetch.error == null)
            {
                manifestName = name;
                Manifest = BundleManifest.Parse(Encoding.UTF8.GetString(fetch.data));
            }
            else
            {
                Debug.LogError("Load remote manifest failed: " + fetch.error);
            }
            if (complete != null)
            {
                complete(fetch.error);
            }
        }

        /// <summary>
        /// Reads the bundle file info that ships with the player, or, when there is none, the size
        /// of every local bundle that the manifest lists (its md5 then stays unknown).
        /// </summary>
        public static void LoadLocalBundleFileInfo()
        {
            // The fallback sums only the files directly in each bundle folder, and leaves md5
            // empty, so Install will not verify these bundles.
            fileInfos.Clear();
            string path = Path.Combine(LocalPath, manifestName + FileInfoSuffix);
            if (File.Exists(path))
            {
                ParseFileInfo(File.ReadAllText(path));
                return;
            }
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
                fileInfos[bundleName] = new BundleFileInfo { size = size, md5 = string.Empty };
            }
        }

        /// <summary>
        /// Does not clear fileInfos; callers do. Lines with fewer than two fields or a size that is
        /// not a number are skipped. For example, "ui 1024 &lt;md5&gt;" gives size 1024 and the md5
        /// lowercased; with no third field the md5 is empty.
        /// </summary>
        private static void ParseFileInfo(string text)
        {
            foreach (string raw in text.Split('\n'))
            {
                string[] parts = raw.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                long size;
                if (parts.Length >= 2 && long.TryParse(parts[1], out size))
                {
                    fileInfos[parts[0]] = new BundleFileInfo { size = size, md5 = parts.Length > 2 ? parts[2].ToLowerInvariant() : string.Empty };
                }
            }
        }

        public static WaitLoadBundleFileInfo LoadBundleFileInfo()
        {
            var wait = new WaitLoadBundleFileInfo();
            Scheduler.RunCoroutine(RemoteFileInfo(wait, null));
            return wait;
        }

        public static void LoadBundleFileInfo(Action<string> complete)
        {
            Scheduler.RunCoroutine(RemoteFileInfo(new WaitLoadBundleFileInfo(), complete));
        }

        private static IEnumerator RemoteFileInfo(WaitLoadBundleFileInfo wait, Action<string> complete)
        {
            HttpFetch fetch = Fetch(Url(manifestName + FileInfoSuffix));
            while (!fetch.task.IsCompleted)
            {
                yield return null;
            }
            // fileInfos is cleared only when the fetch succeeded, so a failed fetch keeps the
            // sizes and md5s already known.
            if (fetch.error == null)
            {
                fileInfos.Clear();
                ParseFileInfo(Encoding.UTF8.GetString(fetch.data));
            }
            wait.Error = fetch.error;
            wait.done = true;
            if (complete != null)
            {
                complete(fetch.error);
            }
        }

        public static int GetBundleSize(string bundleName)
        {
            BundleFileInfo info;
            // Resolves the variant first; 0 when the bundle has no file info.
            return fileInfos.TryGetValue(ResolveName(bundleName), out info) ? (int)info.size : 0;
        }

        public static string GetBundleMd5(string bundleName)
        {
            BundleFileInfo info;
            return fileInfos.TryGetValue(ResolveName(bundleName), out info) ? info.md5 : string.Empty;
        }

        /// <summary>
        /// The cache state of a bundle and of every bundle it depends on.
        /// </summary>
        public static AssetBundleInfo GetBundleInfo(string bundleName)
        {
            var all = new List<string>();
            var cached = new List<string>();
            var uncached = new List<string>();
            var downloading = new List<string>();
            // The bundle and all its dependencies are checked. A running download is reported as
            // downloading, even if an older version is cached.
            CollectDependencies(ResolveName(bundleName), all);
            foreach (string name in all)
            {
                if (downloads.ContainsKey(name))
                {
                    downloading.Add(name);
                }
                else if (IsVersionCached(name))
                {
                    cached.Add(name);
                }
                else
                {
                    uncached.Add(name);
                }
            }
            return new AssetBundleInfo(cached.ToArray(), uncached.ToArray(), downloading.ToArray());
        }

        /// <summary>
        /// Depth first, each bundle before its dependencies. For a→[b, c] and b→[c] the list is [a,
        /// b, c]. The Contains check skips bundles already listed, which also stops a dependency
        /// cycle.
        /// </summary>
        private static void CollectDependencies(string bundleName, List<string> all)
        {
            if (all.Contains(bundleName))
            {
                return;
            }
            all.Add(bundleName);
            if (Manifest != null)
            {
                foreach (string dep in Manifest.GetDirectDependencies(bundleName))
                {
                    CollectDependencies(dep, all);
                }
            }
        }

        // ---- versions and cache ----

        public static string LoadVersion()
        {
            string file = Path.Combine(CachePath, "version");
            // Empty when no version has been saved, which also holds after ClearCache removes the
            // folder.
            return File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
        }

        public static void SaveVersion(string version)
        {
            Directory.CreateDirectory(CachePath);
            File.WriteAllText(Path.Combine(CachePath, "version"), version ?? string.Empty);
        }

        /// <summary>
        /// The md5 of the manifest's bundle names and hashes in name order: it changes when any
        /// bundle changes.
        /// </summary>
        public static string CalculateVersion()
        {
            if (Manifest == null)
            {
                return string.Empty;
            }
            string[] names = Manifest.GetAllAssetBundles();
            Array.Sort(names, StringComparer.Ordinal);
            var text = new StringBuilder();
            foreach (string name in names)
            {
                text.Append(name).Append(' ').Append(Manifest.GetAssetBundleHash(name)).Append('\n');
            }
            return Md5(Encoding.UTF8.GetBytes(text.ToString()));
        }

        public static bool IsVersionCached(string bundleName)
        {
            return IsVersionCached(bundleName, null);
        }

        /// <summary>
        /// Whether the bundle at this hash (the manifest's when none is given) is in the cache or
        /// ships with the player.
        /// </summary>
        public static bool IsVersionCached(string bundleName, string hash)
        {
            // Unlike FindBundle, this ignores IgnoreHashCheck: only an exact hash match counts. A
            // bundle with no known hash is never counted as cached.
            bundleName = ResolveName(bundleName);
            if (hash == null)
            {
                hash = Manifest == null ? null : Manifest.GetAssetBundleHash(bundleName);
            }
            if (hash == null)
            {
                return false;
            }
            if (CachedHash(bundleName) == hash)
            {
                return true;
            }
            // A shipped copy counts only when the shipped manifest has the same hash and the
            // folder exists under StreamingAssets.
            return localManifest != null && localManifest.GetAssetBundleHash(bundleName) == hash && Directory.Exists(BundlePath(bundleName));
        }

        public static void ClearCache()
        {
            // Only bundles loaded from the cache are unloaded, with false, so objects already
            // loaded from them remain. Bundles loaded from StreamingAssets stay loaded.
            foreach (string name in new List<string>(loadedBundles.Keys))
            {
                if (loadedBundles[name].fromCache)
                {
                    loadedBundles[name].bundle.Unload(false);
                    loadedBundles.Remove(name);
                }
            }
            if (Directory.Exists(CachePath))
            {
                // Deleting the whole folder also removes the saved version and every .hash file.
                Directory.Delete(CachePath, true);
            }
        }

        public static void AddResidentBundlePrefix(string prefix)
        {
            if (!residentPrefixes.Contains(prefix))
            {
                residentPrefixes.Add(prefix);
            }
        }

        /// <summary>
        /// Ordinal prefix match. Resident bundles are skipped by AutoRelease and by dependency
        /// release, but an explicit unload still unloads them.
        /// </summary>
        private static bool IsResident(string bundleName)
        {
            foreach (string prefix in residentPrefixes)
            {
                if (bundleName.StartsWith(prefix, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        // ---- downloads ----

        private static HttpFetch Fetch(string url)
        {
            var fetch = new HttpFetch();
            // A null URL yields an already completed task that carries the error, so the waiting
            // loops end at their next check.
            if (url == null)
            {
                fetch.error = "DownloadingURL is not set";
                fetch.task = Task.CompletedTask;
                return fetch;
            }
            fetch.task = Task.Run(async () =>
            {
                try
                {
                    // ResponseHeadersRead returns after the headers, so the body is read in chunks
                    // and progress can be reported while it arrives.
                    using (HttpResponseMessage response = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            fetch.error = url + ": HTTP " + (int)response.StatusCode;
                            return;
                        }
                        // When the length is unknown (-1) or 0, progress stays at 0 until the
                        // download ends.
                        long total = response.Content.Headers.ContentLength ?? -1;
                        var data = new MemoryStream();
                        var buffer = new byte[81920];
                        using (Stream stream = await response.Content.ReadAsStreamAsync())
                        {
                            int read;
                            while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                            {
                                data.Write(buffer, 0, read);
                                if (total > 0)
                                {
                                    fetch.progress = (float)data.Length / total;
                                }
                            }
                        }
                        // data is set only on success; after an HTTP error or an exception it
                        // stays null and error is set.
                        fetch.data = data.ToArray();
                    }
                }
                catch (Exception e)
                {
                    // Covers network errors, timeouts and cancellation alike; the message is
                    // prefixed with the URL.
                    fetch.error = url + ": " + e.Message;
                }
            });
            return fetch;
        }

        public static WaitUpdateAssetBundle UpdateBundle(string bundleName)
        {
            return UpdateBundle(bundleName, null);
        }

        public static WaitUpdateAssetBundle UpdateBundle(string bundleName, string hash)
        {
            // The wait wraps the same Download object that the callback overloads use, so waits
            // and callbacks for one bundle see the same result.
            return new WaitUpdateAssetBundle { download = StartUpdate(bundleName, hash, null, null) };
        }

        public static void UpdateBundle(string bundleName, UpdateDelegate update, Action<string> complete)
        {
            UpdateBundle(bundleName, null, update, complete);
        }

        public static void UpdateBundle(string bundleName, string hash, UpdateDelegate update, Action<string> complete)
        {
            StartUpdate(bundleName, hash, update, complete);
        }

        /// <summary>
        /// Queues the download of a bundle at a hash (the manifest's when none is given), or joins the
        /// one already running; a bundle already cached at that hash completes at once.
        /// </summary>
        private static Download StartUpdate(string bundleName, string hash, UpdateDelegate update, Action<string> complete)
        {
            bundleName = ResolveName(bundleName);
            if (hash == null)
            {
                // A bundle the manifest does not know gets an empty hash, and IsVersionCached then
                // finds no match, so it is downloaded.
                hash = Manifest == null ? string.Empty : Manifest.GetAssetBundleHash(bundleName) ?? string.Empty;
            }
            Download download;
            // Joining a running download keeps the hash it started with; the hash asked for now is
            // not used.
            if (!downloads.TryGetValue(bundleName, out download))
            {
                download = new Download { bundleName = bundleName, hash = hash };
                // An already cached bundle gets a fresh, finished Download that is never
                // registered: complete runs at once, before this method returns, and update is
                // never called.
                if (IsVersionCached(bundleName, hash))
                {
                    download.done = true;
                    if (complete != null)
                    {
                        complete(null);
                    }
                    return download;
                }
                downloads.Add(bundleName, download);
                pendingDownloads.Enqueue(download);
            }
            if (update != null)
            {
                download.updates.Add(update);
            }
            if (complete != null)
            {
                download.completes.Add(complete);
            }
            // Starts the new download at once if a worker slot is free, and makes sure the Updater
            // exists to poll it.
            StartDownloads();
            return download;
        }

        private static void StartDownloads()
        {
            // Math.Max keeps at least one slot, so a worker count of 0 or less still makes
            // progress.
            while (pendingDownloads.Count > 0 && runningDownloads.Count < Math.Max(1, DownloadWorkerCount))
            {
                Download download = pendingDownloads.Dequeue();
                string url = Url(download.bundleName);
                // The ?v=<hash> query tells the versions apart in the URL; the hash is escaped so
                // any characters are safe in a query.
                download.fetch = Fetch(url == null ? null : url + "?v=" + Uri.EscapeDataString(download.hash));
                runningDownloads.Add(download);
                Report(() => DownloadStartEvent?.Invoke(download.bundleName));
            }
            EnsureUpdater();
        }

        /// <summary>
        /// Tells the running downloads' progress, and installs and reports those that have ended.
        /// </summary>
        private static void PollDownloads()
        {
            // Works on a copy because finished downloads are removed from runningDownloads inside
            // the loop.
            foreach (Download download in runningDownloads.ToArray())
            {
                if (!download.fetch.task.IsCompleted)
                {
                    foreach (UpdateDelegate update in download.updates)
                    {
                        Report(() => update(download.Progress));
                    }
                    continue;
                }
                runningDownloads.Remove(download);
                // Removed before the listeners run, so a complete callback can start a new update
                // of the same bundle.
                downloads.Remove(download.bundleName);
                // A fetch error takes precedence; Install runs only for a fetch that succeeded,
                // and answers its own error or null.
                download.error = download.fetch.error ?? Install(download);
                download.done = true;
                Report(() => DownloadFinishEvent?.Invoke(download.bundleName));
                if (download.error == null)
                {
                    foreach (UpdateDelegate update in download.updates)
                    {
                        // Listeners hear 1 only on success; after a failure the last progress they
                        // heard stays their final one.
                        Report(() => update(1f));
                    }
                }
                else
                {
                    Debug.LogError("Update bundle failed: " + download.error);
                }
                foreach (Action<string> complete in download.completes)
                {
                    Report(() => complete(download.error));
                }
            }
            // Slots freed this frame are refilled at once from the queue.
            StartDownloads();
        }

        /// <summary>
        /// Calls a listener; what it throws is logged and keeps the other downloads going.
        /// </summary>
        private static void Report(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Checks a downloaded bundle file against the md5 of the file info and unpacks it into the
        /// cache; answers the error, or null.
        /// </summary>
        private static string Install(Download download)
        {
            byte[] data = download.fetch.data;
            BundleFileInfo info;
            // Checked only when the file info has an md5 for this bundle; a bundle with no file
            // info or an empty md5 is installed unchecked.
            if (fileInfos.TryGetValue(download.bundleName, out info) && !string.IsNullOrEmpty(info.md5) && info.md5 != Md5(data))
            {
                return download.bundleName + ": md5 " + Md5(data) + " is not " + info.md5;
            }
            string dir = CacheDir(download.bundleName);
            // Unpacking into the sibling folder <name>.download first means a broken zip fails
            // before the current cached files are touched.
            string temp = dir + ".download";
            try
            {
                if (Directory.Exists(temp))
                {
                    Directory.Delete(temp, true);
                }
                // Only the top-level files of the unpacked folder are moved below; any subfolders
                // in the zip are deleted together with the temporary folder.
                ZipFile.ExtractToDirectory(new MemoryStream(data), temp);
                Directory.CreateDirectory(dir);
                // Only the bundle's own files are replaced: a bundle named like dir/sub keeps its
                // folder inside this one.
                foreach (string file in Directory.GetFiles(dir))
                {
                    File.Delete(file);
                }
                foreach (string file in Directory.GetFiles(temp))
                {
                    File.Move(file, Path.Combine(dir, Path.GetFileName(file)));
                }
                Directory.Delete(temp, true);
                // The hash is written last, so CachedHash reports the new version only after its
                // files are in place.
                File.WriteAllText(dir + ".hash", download.hash);
            }
            catch (Exception e)
            {
                return download.bundleName + ": " + e.Message;
            }
            return null;
        }

        // ---- loading ----

        public static AssetBundle LoadBundleSync(string bundleName)
        {
            bundleName = ResolveName(bundleName);
            LoadedBundle loaded;
            if (loadedBundles.TryGetValue(bundleName, out loaded))
            {
                // A hit only refreshes this bundle's time. Its dependencies are not touched, but
                // IsNeeded keeps them from auto release while this bundle is loaded.
                loaded.lastUsed = Time.time;
                return loaded.bundle;
            }
            if (Manifest != null)
            {
                foreach (string dep in Manifest.GetDirectDependencies(bundleName))
                {
                    // Dependencies are loaded first by recursion, and they stay loaded even if
                    // this bundle then fails to load.
                    LoadBundleSync(dep);
                }
            }
            bool fromCache;
            string path = FindBundle(bundleName, out fromCache);
            AssetBundle bundle = path == null ? null : AssetBundle.LoadFromFile(path);
            if (bundle == null)
            {
                Debug.LogError("Load asset bundle failed: " + bundleName);
                return null;
            }
            loadedBundles.Add(bundleName, new LoadedBundle { bundle = bundle, fromCache = fromCache, lastUsed = Time.time });
            EnsureUpdater();
            return bundle;
        }

        private static void EnsureUpdater()
        {
            // Unity's null check also holds when the object has been destroyed, so a destroyed
            // Updater is created again. The hidden, DontDestroyOnLoad object survives scene
            // changes.
            if (updater == null)
            {
                var go = new GameObject("AssetManager");
                go.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<Updater>();
            }
        }

        /// <summary>
        /// Loads an asset of the type, or of any type when none is given.
        /// </summary>
        public static Object LoadObjectSync(string bundleName, string assetName, Type type)
        {
            AssetBundle bundle = LoadBundleSync(bundleName);
            // A null type loads an asset of any type; null is returned when the bundle or the
            // asset cannot be loaded.
            return bundle == null ? null : bundle.LoadAsset(assetName, type ?? typeof(Object));
        }

        public static Object LoadObjectSync(AssetID assetID, Type type)
        {
            return LoadObjectSync(assetID.BundleName, assetID.AssetName, type);
        }

        public static WaitLoadObject LoadObject(string bundleName, string assetName, Type type)
        {
            var wait = new WaitLoadObject();
            Scheduler.RunCoroutine(LoadObjectAsync(wait, bundleName, assetName, type, null));
            return wait;
        }

        public static WaitLoadObject LoadObject(AssetID assetID, Type type)
        {
            return LoadObject(assetID.BundleName, assetID.AssetName, type);
        }

        public static void LoadObject(string bundleName, string assetName, Type type, Action<Object, string> complete)
        {
            Scheduler.RunCoroutine(LoadObjectAsync(new WaitLoadObject(), bundleName, assetName, type, complete));
        }

        public static void LoadObject(AssetID assetID, Type type, Action<Object, string> complete)
        {
            LoadObject(assetID.BundleName, assetID.AssetName, type, complete);
        }

        /// <summary>
        /// Downloads, when a DownloadingURL is set, the bundle and the dependencies of it that the
        /// manifest lists and that are neither loaded nor found in the cache or under StreamingAssets.
        /// </summary>
        private static IEnumerator DownloadMissing(string bundleName)
        {
            var all = new List<string>();
            CollectDependencies(ResolveName(bundleName), all);
            foreach (string name in all)
            {
                bool fromCache;
                // Skipped when there is no URL or manifest, when the bundle is already loaded, or
                // when a usable copy exists in the cache or under StreamingAssets.
                if (!string.IsNullOrEmpty(DownloadingURL) && Manifest != null && Manifest.Contains(name)
                    && !loadedBundles.ContainsKey(name) && FindBundle(name, out fromCache) == null)
                {
                    // Bundles are downloaded one after another, and a failed one does not stop the
                    // loop; the later load then fails and logs it.
                    Download download = StartUpdate(name, null, null, null);
                    while (!download.done)
                    {
                        yield return null;
                    }
                }
            }
        }

        private static IEnumerator LoadObjectAsync(WaitLoadObject wait, string bundleName, string assetName, Type type, Action<Object, string> complete)
        {
            // Yields once before any work, so the load does not finish inside the LoadObject call
            // that started it.
            yield return null;
            yield return DownloadMissing(bundleName);
            wait.asset = LoadObjectSync(bundleName, assetName, type);
            if (wait.asset == null)
            {
                wait.Error = "Load object failed: " + bundleName + ":" + assetName;
            }
            wait.done = true;
            if (complete != null)
            {
                complete(wait.asset, wait.Error);
            }
        }

        public static WaitLoadLevel LoadLevel(string bundleName, string levelName, LoadSceneMode mode = LoadSceneMode.Single, bool isAsync = false)
        {
            var wait = new WaitLoadLevel();
            Scheduler.RunCoroutine(LoadLevelAsync(wait, bundleName, levelName, mode, null));
            return wait;
        }

        public static WaitLoadLevel LoadLevel(AssetID assetID, LoadSceneMode mode = LoadSceneMode.Single, bool isAsync = false)
        {
            return LoadLevel(assetID.BundleName, assetID.AssetName, mode, isAsync);
        }

        public static void LoadLevel(string bundleName, string levelName, LoadSceneMode mode, bool isAsync, Action<string> complete)
        {
            Scheduler.RunCoroutine(LoadLevelAsync(new WaitLoadLevel(), bundleName, levelName, mode, complete));
        }

        public static void LoadLevel(AssetID assetID, LoadSceneMode mode, bool isAsync, Action<string> complete)
        {
            LoadLevel(assetID.BundleName, assetID.AssetName, mode, isAsync, complete);
        }

        /// <summary>
        /// A level matches when its scene path's file name without extension equals levelName:
        /// "Assets/Scenes/Town.unity" matches "Town". The scene is then loaded by that name, and
        /// the bundle stays loaded.
        /// </summary>
        private static IEnumerator LoadLevelAsync(WaitLoadLevel wait, string bundleName, string levelName, LoadSceneMode mode, Action<string> complete)
        {
            yield return DownloadMissing(bundleName);
            AssetBundle bundle = LoadBundleSync(bundleName);
            if (bundle == null)
            {
                wait.Error = "Can not load asset bundle: " + bundleName;
            }
            else if (!Array.Exists(bundle.GetAllScenePaths(), path => Path.GetFileNameWithoutExtension(path) == levelName))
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
            if (complete != null)
            {
                complete(wait.Error);
            }
        }

        // ---- unloading ----

        public static bool UnloadAsseBundle(string bundleName)
        {
            return Unload(ResolveName(bundleName), false);
        }

        public static bool UnloadAsseBundleImmediate(string bundleName)
        {
            return Unload(ResolveName(bundleName), true);
        }

        /// <summary>
        /// Unloads a loaded bundle (with the objects loaded from it when unloadAll is set) and, when
        /// ReleaseDependenciesBundle is set, its dependencies that no resident or loaded bundle needs.
        /// </summary>
        private static bool Unload(string bundleName, bool unloadAll)
        {
            LoadedBundle loaded;
            if (!loadedBundles.TryGetValue(bundleName, out loaded))
            {
                return false;
            }
            loaded.bundle.Unload(unloadAll);
            loadedBundles.Remove(bundleName);
            if (ReleaseDependenciesBundle && Manifest != null)
            {
                foreach (string dep in Manifest.GetDirectDependencies(bundleName))
                {
                    if (!IsResident(dep) && !IsNeeded(dep))
                    {
                        Unload(dep, unloadAll);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only the direct dependencies of loaded bundles are checked, by scanning every loaded
        /// bundle on each call.
        /// </summary>
        private static bool IsNeeded(string bundleName)
        {
            foreach (string name in loadedBundles.Keys)
            {
                if (Manifest != null && Array.IndexOf(Manifest.GetDirectDependencies(name), bundleName) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For example, with a release time of 5, a bundle last used at 100 is unloaded on the
        /// first frame at or after 105, unless it is resident or a loaded bundle depends on it.
        /// </summary>
        private static void AutoRelease()
        {
            if (UnusedBundleAutoReleaseTime <= 0f)
            {
                return;
            }
            // Works on a copy of the keys because Unload changes the dictionary; the TryGetValue
            // below also skips names that an earlier Unload already removed along with its
            // dependencies.
            foreach (string name in new List<string>(loadedBundles.Keys))
            {
                LoadedBundle loaded;
                if (loadedBundles.TryGetValue(name, out loaded) && !IsResident(name) && !IsNeeded(name)
                    && Time.time - loaded.lastUsed >= UnusedBundleAutoReleaseTime)
                {
                    Unload(name, false);
                }
            }
        }

        /// <summary>
        /// One line per loaded bundle: its name, where it was loaded from and how long it has been
        /// unused.
        /// </summary>
        public static string GetABItemDetails()
        {
            var names = new List<string>(loadedBundles.Keys);
            names.Sort(StringComparer.Ordinal);
            var text = new StringBuilder();
            foreach (string name in names)
            {
                LoadedBundle loaded = loadedBundles[name];
                // For example, "ui cache unused 3.25s" for a bundle from the cache that was last
                // used 3.25 seconds ago.
                text.Append(name).Append(loaded.fromCache ? " cache" : " local")
                    .Append(" unused ").Append((Time.time - loaded.lastUsed).ToString("0.00")).Append("s\n");
            }
            return text.ToString();
        }
    }
}
