/*
 * Bridges the GameObjectPool singleton to Lua. Most operations come in four variants that name the
 * pooled asset differently: a resource path turned into an AssetID by
 * ResourceManager.pathToAssetID, a bundle and asset name pair wrapped in a new AssetID, an AssetID
 * passed as is, or a prefab GameObject held in LuaObjectPool under an int handle. Every instance
 * handed back is registered with LuaObjectPool.NewGameObject, so Lua only ever sees int handles,
 * with ToLuaAccelerator.NULL standing for no object. Release reverses this by returning the
 * instance to the pool and dropping its handle.
 */
using UnityEngine;
using LuaInterface;
using WelveZo;
using Nirvana;

namespace CALNORIX
{
    public class GameObjectPoolToLua
    {
        public static void LoadResident()
        {
            MonoSingleton<GameObjectPool>.Singleton().LoadResident();
        }

        /// <summary>
        /// Passes true as RegisterPool's second argument, as the bundle-name and AssetID variants
        /// also do. The Lua callback is optional: with func null, null is passed instead of a
        /// wrapper. Otherwise the error string from the pool is forwarded to Lua unchanged.
        /// </summary>
        public static void RegisterPoolByPath(string path, LuaFunction func)
        {
            MonoSingleton<GameObjectPool>.Singleton().RegisterPool(ResourceManager.pathToAssetID(path), true,
                (func == null) ? null : delegate (string error)
                  {
                      func.Call(error);
                  });
        }

        /// <summary>
        /// Same as RegisterPoolByPath, but builds the AssetID directly from the bundle and asset
        /// names, skipping path conversion.
        /// </summary>
        public static void RegisterPoolByAssetBundleName(string bundleName, string assetName, LuaFunction func)
        {
            MonoSingleton<GameObjectPool>.Singleton().RegisterPool(new AssetID(bundleName, assetName), true,
                (func == null) ? null : delegate (string error)
                  {
                      func.Call(error);
                  });
        }

        public static void RegisterPoolByAssetId(AssetID assId, LuaFunction func)
        {
            MonoSingleton<GameObjectPool>.Singleton().RegisterPool(assId, true,
                (func == null) ? null : delegate (string error)
                  {
                      func.Call(error);
                  });
        }

        /// <summary>
        /// Callback-based Get with true as the third argument. The result is wrapped into a fresh
        /// LuaObjectPool handle only inside the callback. With func null, no handle is created for
        /// whatever the pool returns.
        /// </summary>
        public static void GetByPathSmart(string path, LuaFunction func)
        {
            MonoSingleton<GameObjectPool>.Singleton().Get(ResourceManager.pathToAssetID(path),
                (func == null) ? null : delegate (GameObject obj)
                  {
                      if (obj == null)
                      {
                          func.Call(ToLuaAccelerator.NULL);
                      }
                      else
                      {
                          int lobj = LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
                          func.Call(lobj);
                      }
                  },
                  true);
        }

        /// <summary>
        /// Bundle and asset name form of GetByPathSmart, with identical callback logic.
        /// </summary>
        public static void GetByAssetBundleNameSmart(string bundleName, string assetName, LuaFunction func)
        {
            MonoSingleton<GameObjectPool>.Singleton().Get(new AssetID(bundleName, assetName),
                (func == null) ? null : delegate (GameObject obj)
                  {
                      if (obj == null)
                      {
                          func.Call(ToLuaAccelerator.NULL);
                      }
                      else
                      {
                          int lobj = LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
                          func.Call(lobj);
                      }
                  },
                  true);
        }

        /// <summary>
        /// AssetID form of GetByPathSmart, with the same callback wrapping.
        /// </summary>
        public static void GetByAssetIdSmart(AssetID assId, LuaFunction func)
        {
            MonoSingleton<GameObjectPool>.Singleton().Get(assId,
                (func == null) ? null : delegate (GameObject obj)
                  {
                      if (obj == null)
                      {
                          func.Call(ToLuaAccelerator.NULL);
                      }
                      else
                      {
                          int lobj = LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
                          func.Call(lobj);
                      }
                  },
                  true);
        }

        /// <summary>
        /// The handle must resolve to a GameObject in LuaObjectPool; an unknown handle is ignored
        /// without touching the pool. This overload takes no callback and no flag.
        /// </summary>
        public static void RegisterPoolByGameObject(int objHandle)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            if (obj != null)
            {
                MonoSingleton<GameObjectPool>.Singleton().RegisterPool(obj);
            }
        }

        /// <summary>
        /// The AssetID is derived by the same pathToAssetID call that RegisterPoolByPath uses.
        /// </summary>
        public static void UnregisterPoolByPath(string path)
        {
            MonoSingleton<GameObjectPool>.Singleton().UnregisterPool(ResourceManager.pathToAssetID(path));
        }

        public static void UnregisterPoolByAssetBundleName(string bundleName, string assetName)
        {
            MonoSingleton<GameObjectPool>.Singleton().UnregisterPool(new AssetID(bundleName, assetName));
        }

        public static void UnregisterPoolByAssetId(AssetID assId)
        {
            MonoSingleton<GameObjectPool>.Singleton().UnregisterPool(assId);
        }

        /// <summary>
        /// Mirrors RegisterPoolByGameObject: unknown handles are ignored.
        /// </summary>
        public static void UnregisterPoolByGameObject(int objHandle)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            if (obj != null)
            {
                MonoSingleton<GameObjectPool>.Singleton().UnregisterPool(obj);
            }
        }

        /// <summary>
        /// The PoolStrategy value from Lua is forwarded unchanged. These setters return nothing, so
        /// Lua gets no result back.
        /// </summary>
        public static void SetPoolStrategyByPath(string path, GameObjectPool.PoolStrategy strategy)
        {
            MonoSingleton<GameObjectPool>.Singleton().SetPoolStrategy(ResourceManager.pathToAssetID(path), strategy);
        }

        public static void SetPoolStrategyByAssetBundleName(string bundleName, string assetName, GameObjectPool.PoolStrategy strategy)
        {
            MonoSingleton<GameObjectPool>.Singleton().SetPoolStrategy(new AssetID(bundleName, assetName), strategy);
        }

        public static void SetPoolStrategyByAssetId(AssetID assId, GameObjectPool.PoolStrategy strategy)
        {
            MonoSingleton<GameObjectPool>.Singleton().SetPoolStrategy(assId, strategy);
        }

        /// <summary>
        /// Skips the call when the handle resolves to no GameObject.
        /// </summary>
        public static void SetPoolStrategyByGameObject(int objHandle, GameObjectPool.PoolStrategy strategy)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            if (obj != null)
            {
                MonoSingleton<GameObjectPool>.Singleton().SetPoolStrategy(obj, strategy);
            }
        }

        /// <summary>
        /// Synchronous Get. A null result becomes ToLuaAccelerator.NULL. Any other result is
        /// registered with NULL as NewGameObject's second argument.
        /// </summary>
        public static int GetByPath(string path)
        {
            GameObject obj = MonoSingleton<GameObjectPool>.Singleton().Get(ResourceManager.pathToAssetID(path));
            return (obj == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
        }

        public static int GetByAssetBundleName(string bundleName, string assetName)
        {
            GameObject obj = MonoSingleton<GameObjectPool>.Singleton().Get(new AssetID(bundleName, assetName));
            return (obj == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
        }

        public static int GetByAssetId(AssetID assId)
        {
            GameObject obj = MonoSingleton<GameObjectPool>.Singleton().Get(assId);
            return (obj == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
        }

        /// <summary>
        /// objHandle names the prefab. The returned handle is the one NewGameObject issues for the
        /// spawned instance, not objHandle itself. An unknown handle returns NULL before the pool
        /// is asked.
        /// </summary>
        public static int GetByGameObject(int objHandle)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            if (obj != null)
            {
                GameObject instance = MonoSingleton<GameObjectPool>.Singleton().Get(obj);
                return (instance == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(instance, ToLuaAccelerator.NULL);
            }
            return ToLuaAccelerator.NULL;
        }

        /// <summary>
        /// The parent Transform is looked up from parentHandle and passed to the pool's Get exactly
        /// as GetTransform returned it. The instance's own handle is created the same way as in
        /// GetByPath.
        /// </summary>
        public static int GetByPathWithParent(string path, int parentHandle)
        {
            Transform parent = LuaObjectPool.singleton().GetTransform(parentHandle);
            GameObject obj = MonoSingleton<GameObjectPool>.Singleton().Get(ResourceManager.pathToAssetID(path), parent);
            return (obj == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
        }

        public static int GetByAssetBundleNameWithParent(string bundleName, string assetName, int parentHandle)
        {
            Transform parent = LuaObjectPool.singleton().GetTransform(parentHandle);
            GameObject obj = MonoSingleton<GameObjectPool>.Singleton().Get(new AssetID(bundleName, assetName), parent);
            return (obj == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
        }

        public static int GetByAssetIdWithParent(AssetID assId, int parentHandle)
        {
            Transform parent = LuaObjectPool.singleton().GetTransform(parentHandle);
            GameObject obj = MonoSingleton<GameObjectPool>.Singleton().Get(assId, parent);
            return (obj == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
        }

        /// <summary>
        /// Both handles are resolved first. Only a missing object returns NULL early; the parent is
        /// passed on as resolved.
        /// </summary>
        public static int GetByGameObjectWithParent(int objHandle, int parentHandle)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            Transform parent = LuaObjectPool.singleton().GetTransform(parentHandle);
            if (obj != null)
            {
                GameObject instance = MonoSingleton<GameObjectPool>.Singleton().Get(obj, parent);
                return (instance == null) ? ToLuaAccelerator.NULL : LuaObjectPool.singleton().NewGameObject(instance, ToLuaAccelerator.NULL);
            }
            return ToLuaAccelerator.NULL;
        }

        /// <summary>
        /// The GameObject is read from the handle before DestroyGameObject releases that handle,
        /// and it goes back to the pool first. An unknown handle does nothing.
        /// </summary>
        public static void Release(int objHandle)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            if (obj != null)
            {
                MonoSingleton<GameObjectPool>.Singleton().Release(obj);
                LuaObjectPool.singleton().DestroyGameObject(objHandle);
            }
        }
    }
}
