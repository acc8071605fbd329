/*
 * A snapshot of the cache state of one bundle and the bundles it depends on: which of them are
 * cached (or ship with the player) at the manifest's version, which are not, and which are being
 * downloaded. A new, empty snapshot counts as cached.
 */
namespace Nirvana
{
    public class AssetBundleInfo
    {
        public AssetBundleInfo()
            : this(new string[0], new string[0], new string[0])
        {
        }

        internal AssetBundleInfo(string[] cached, string[] uncached, string[] downloading)
        {
            CachedBundles = cached;
            UnCachedBundles = uncached;
            DownloadingBundles = downloading;
        }

        public string[] CachedBundles { get; private set; }

        public string[] UnCachedBundles { get; private set; }

        public string[] DownloadingBundles { get; private set; }

        public bool IsCached
        {
            get { return UnCachedBundles.Length == 0 && DownloadingBundles.Length == 0; }
        }
    }
}
