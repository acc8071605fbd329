/*
 * Serializable references to assets that are kept by bundle and asset name instead of a hard
 * reference, so the asset is loaded only when asked. GetAsset loads through AssetManager and calls
 * back with the asset, or with null when the reference is empty or the load fails.
 */
using System;
using Nirvana;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Crystal
{
    [Serializable]
    public class UnreferenceAssetField<T> where T : Object
    {
        [SerializeField]
        private AssetID assetID;

        public AssetID AssetID
        {
            get { return assetID; }
            set { assetID = value; }
        }

        public void GetAsset(Action<T> complete)
        {
            if (assetID.IsEmpty)
            {
                complete(null);
                return;
            }
            AssetManager.LoadObject(assetID, typeof(T), (asset, error) =>
            {
                if (error != null)
                {
                    Debug.LogWarning(error);
                }
                complete(asset as T);
            });
        }
    }

    [Serializable]
    public class UnreferenceCubmapField : UnreferenceAssetField<Cubemap>
    {
    }

    [Serializable]
    public class UnreferenceMaterialField : UnreferenceAssetField<Material>
    {
    }
}
