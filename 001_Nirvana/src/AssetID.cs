/*
 * Names one asset inside one asset bundle. Equal when both names are equal, so it serves as a
 * dictionary key.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    /// <summary>
    /// Serializable, with both names kept in private SerializeField fields, so Unity can store an
    /// AssetID inside scenes and assets while code can only read the names.
    /// </summary>
    [Serializable]
    public struct AssetID : IEquatable<AssetID>
    {
        [SerializeField]
        private string bundleName;

        [SerializeField]
        private string assetName;

        public AssetID(string bundleName, string assetName)
        {
            this.bundleName = bundleName;
            this.assetName = assetName;
        }

        public string BundleName
        {
            get { return bundleName; }
        }

        public string AssetName
        {
            get { return assetName; }
        }

        /// <summary>
        /// True when either name is null or empty, so an ID with a bundle but no asset still counts
        /// as empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName); }
        }

        public bool Equals(AssetID other)
        {
            return bundleName == other.bundleName && assetName == other.assetName;
        }

        public override bool Equals(object obj)
        {
            return obj is AssetID && Equals((AssetID)obj);
        }

        public override int GetHashCode()
        {
            // A null name hashes like an empty one, so a default AssetID hashes without throwing.
            // Multiplying by 31 makes the order of the two names matter, so swapping them usually
            // changes the hash.
            return (bundleName ?? string.Empty).GetHashCode() * 31 + (assetName ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return bundleName + ":" + assetName;
        }
    }
}
