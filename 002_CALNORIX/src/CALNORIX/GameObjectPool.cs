/*
 * Keeps reusable GameObject instances in pools keyed either by an asset ID, loaded through the
 * resource manager, or by a template GameObject registered directly. Each Pool clones its template
 * on demand, stacks released instances, and is reference counted. When its count reaches zero, its
 * PoolStrategy decides whether it is destroyed at once, after a delay, or never, and a destroyed
 * pool removes itself from the owner's tables. Every instance a pool creates is recorded in one
 * shared lookup so Release can route it back. Asset loads finish later, so callers waiting on a
 * pool or an instance are queued and polled each Update until the pool has a template or an error.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using Nirvana;

namespace CALNORIX
{
    public class GameObjectPool : CALNORIX.MonoSingleton<GameObjectPool>
    {
        /// <summary>
        /// 缓存策略
        /// </summary>
        [System.Serializable]
        public class PoolStrategy
        {
            /// <summary>
            /// Interval of the repeating trim timer. While that timer runs, push caches every
            /// released object and each tick removes one surplus entry.
            /// </summary>
            [SerializeField]
            [Tooltip("0表示不做间隔，达到条件直接销毁")]
            private int cacheReleaseTime = 0;

            /// <summary>
            /// Number of cached objects to keep. With no trim timer, a value of 0 makes push
            /// destroy every released object, and a negative value means nothing is trimmed or
            /// destroyed on push.
            /// </summary>
            [SerializeField]
            [Tooltip("0表示一个都不留，小于0(-1)表示一个都不销毁")]
            private int cacheMinCount = 0;

            /// <summary>
            /// Delay before a pool whose reference count fell to zero destroys itself. A value of 0
            /// destroys it at once, and a negative value keeps the pool (see the RefCount setter).
            /// </summary>
            [SerializeField]
            [Tooltip("0表示引用数为0时立即销毁，小于0(-1)表示池子永远不销毁")]
            private int poolReleaseTime;

            public PoolStrategy(int cacheReleaseTime,int cacheMinCount,int poolReleaseTime)
            {
                this.cacheReleaseTime = cacheReleaseTime;
                this.cacheMinCount = cacheMinCount;
                this.poolReleaseTime = poolReleaseTime;
            }

            internal int CacheReleaseTime { get { return cacheReleaseTime; } }
            internal int CacheMinCount { get { return cacheMinCount; } }
            internal int PoolReleaseTime { get { return poolReleaseTime; } }
        }

        public class Pool
        {
            /// <summary>
            /// Empty for pools made from a registered GameObject; Destroy uses that to choose which
            /// owner table it removes itself from.
            /// </summary>
            private AssetID assetId;
            private int refCount;
            /// <summary>
            /// The template, which is either the loaded asset or the registered object itself. It
            /// is null until the load finishes, and pop returns null while it is.
            /// </summary>
            public GameObject clone;
            internal string Error; // 从资源管理器获取对象有异常

            /// <summary>
            /// Shared with the owner as m_LookUp. It maps every instance cloned by any pool to that
            /// pool.
            /// </summary>
            private Dictionary<GameObject, Pool> lookUp;
            /// <summary>
            /// Inactive instances ready to hand out; the last one released is reused first.
            /// </summary>
            private Stack<GameObject> caches = new Stack<GameObject>();

            private Timer poolReleaseTimer;
            private RepeatedTimer cacheReleaseTimer;

            /// <summary>
            /// Owning GameObjectPool, cleared by Destroy and OnParentDestroy.
            /// </summary>
            private GameObjectPool poolCollect;

            private PoolStrategy strategy;

            internal Pool(AssetID assetId, Dictionary<GameObject, Pool> lookUp, GameObjectPool poolCollect)
            {
                this.assetId = assetId;
                this.lookUp = lookUp;
                this.poolCollect = poolCollect;
            }
            internal Pool(Dictionary<GameObject, Pool> lookUp, GameObjectPool poolCollect)
            {
                this.lookUp = lookUp;
                this.poolCollect = poolCollect;
            }

            public AssetID AssetID { get { return assetId; } }

            /// <summary>
            /// 缓存策略
            /// </summary>
            internal PoolStrategy Strategy
            {
                get { return strategy; }
                set
                {
                    strategy = value;
                    // Any running trim timer is disposed first, so a strategy change never leaves
                    // two timers popping the same stack.
                    if (cacheReleaseTimer != null)
                    {
                        cacheReleaseTimer.Dispose();
                        cacheReleaseTimer = null;
                    }
                    // A pool destroyed before its load finished starts no timer.
                    if (poolCollect != null && strategy.CacheMinCount >= 0 && strategy.CacheReleaseTime > 0)
                    {
                        // Each tick destroys at most one surplus object. For example, with 5
                        // cached and CacheMinCount 2, three ticks bring the stack down to 2.
                        cacheReleaseTimer = RepeatedTimer.Repeat(strategy.CacheReleaseTime, () =>
                        {
                            if (caches.Count > strategy.CacheMinCount)
                            {
                                GameObject go = caches.Pop();
                                if (lookUp.ContainsKey(go))
                                {
                                    lookUp.Remove(go);
                                }
                                Object.Destroy(go);
                            }
                        });
                    }
                }
            }

            internal int RefCount
            {
                get
                {
                    return refCount;
                }
                set
                {
                    refCount = value;
                    // At zero or below there are three cases. A positive PoolReleaseTime starts
                    // one delayed Destroy, which later drops do not restart. Zero or a missing
                    // strategy destroys the pool now. A negative time keeps it.
                    if (refCount <= 0)
                    {
                        if (strategy != null && strategy.PoolReleaseTime > 0)
                        {
                            if (poolReleaseTimer == null)
                            {
                                poolReleaseTimer = Timer.Delay(strategy.PoolReleaseTime, () =>
                                {
                                    Destroy();
                                });
                            }
                        }
                        else if (strategy == null || strategy.PoolReleaseTime == 0)
                        {
                            Destroy();
                        }
                    }
                    else
                    {
                        // A new reference cancels a pending delayed destroy, so a pool reused
                        // within the delay survives.
                        if(poolReleaseTimer != null)
                        {
                            poolReleaseTimer.Dispose();
                            poolReleaseTimer = null;
                        }
                    }
                }
            }

            /// <summary>
            /// Tears the pool down completely. It stops both timers, unmaps every instance it
            /// created, destroys the cached ones, and removes itself from the owner's table.
            /// Instances still in use are only unmapped, so a later Release destroys them instead
            /// of caching them.
            /// </summary>
            private void Destroy()
            {
                if (poolReleaseTimer != null)
                {
                    poolReleaseTimer.Dispose();
                    poolReleaseTimer = null;
                }
                if (cacheReleaseTimer != null)
                {
                    cacheReleaseTimer.Dispose();
                    cacheReleaseTimer = null;
                }

                // Keys are collected first because a Dictionary cannot be modified while it is
                // enumerated.
                List<GameObject> removeKeys = new List<GameObject>();
                foreach (var p2 in lookUp)
                {
                    if (p2.Value == this)
                    {
                        removeKeys.Add(p2.Key);
                    }
                }
                for (int i = 0; i != removeKeys.Count; ++i)
                {
                    lookUp.Remove(removeKeys[i]);
                }
                foreach (var go in caches)
                {
                    Object.Destroy(go);
                }
                caches.Clear();
                // Pools from RegisterPool(GameObject) have no asset ID and are keyed by their
                // template, which is removed from the table but not destroyed.
                if (assetId.IsEmpty)
                {
                    if (clone != null)
                    {
                        poolCollect.destroyGameObjectPool(clone);
                    }
                }
                else
                {
                    poolCollect.destroyAssetIdPool(assetId);
                }
                // With clone cleared and the stack empty, pop returns null from now on.
                clone = null;
                refCount = 0;
                lookUp = null;
                poolCollect = null;
                strategy = null;
            }

            /// <summary>
            /// Performs the same cleanup as Destroy but leaves the owner's dictionaries alone,
            /// because the owner is clearing them itself in its OnDestroy.
            /// </summary>
            internal void OnParentDestroy()
            {
                if (poolReleaseTimer != null)
                {
                    poolReleaseTimer.Dispose();
                    poolReleaseTimer = null;
                }
                if (cacheReleaseTimer != null)
                {
                    cacheReleaseTimer.Dispose();
                    cacheReleaseTimer = null;
                }
                foreach (var go in caches)
                {
                    Object.Destroy(go);
                }
                caches.Clear();
                clone = null;
                refCount = 0;
                lookUp = null;
                poolCollect = null;
                strategy = null;
            }

            /// <summary>
            /// Reuses the most recently cached instance when there is one. Otherwise it clones the
            /// template, keeps the template's name without Unity's "(Clone)" suffix, and records
            /// the new instance in the shared lookup.
            /// </summary>
            internal GameObject pop()
            {
                if (caches.Count > 0)
                {
                    return caches.Pop();
                }
                else
                {
                    if (clone == null)
                    {
                        return null;
                    }
                    else
                    {
                        GameObject go = Object.Instantiate(clone);
                        go.name = clone.name;
                        lookUp.Add(go, this);
                        return go;
                    }
                }
            }

            /// <summary>
            /// Without a trim timer, push caps the cache: once it holds CacheMinCount objects,
            /// further ones are unmapped and destroyed. For example, with CacheMinCount 3 and 3
            /// cached, the fourth is destroyed. With no strategy, every object is cached.
            /// </summary>
            internal void push(GameObject obj)
            {
                if (obj == null)
                {
                    Debug.LogError("GameObjectPool:Pool:push error!obj is NULL!");
                    return;
                }
                if (strategy != null && cacheReleaseTimer == null)
                {
                    if (strategy.CacheMinCount >= 0 && caches.Count >= strategy.CacheMinCount)
                    {
                        if (lookUp.ContainsKey(obj))
                        {
                            lookUp.Remove(obj);
                        }
                        Object.Destroy(obj);
                        return;
                    }
                }
                caches.Push(obj);
            }
        }

        /// <summary>
        /// Makes LoadResident add its references only once.
        /// </summary>
        private bool residentLoaded;

        /// <summary>
        /// Parent for registered templates and released instances; read through poolParent.
        /// </summary>
        private Transform cacheTransform;
        /// <summary>
        /// Assets registered by LoadResident. Each gets a reference that keeps its pool alive until
        /// UnregisterPool is called for it.
        /// </summary>
        [SerializeField]
        private AssetID[] m_AlwaysInPool = null;
        /// <summary>
        /// Asset-ID pools. Pool.Destroy removes its entry through destroyAssetIdPool.
        /// </summary>
        private Dictionary<AssetID, Pool> m_Data = new Dictionary<AssetID, Pool>();

        /// <summary>
        /// Applied to a loaded template that has no PoolStrategyComponent and was given no strategy
        /// beforehand.
        /// </summary>
        [SerializeField]
        private PoolStrategy defaultPoolStrategy;

        /// <summary>
        /// 池子回收间隔(秒)，0为不回收
        /// </summary>
        [SerializeField]
        private float m_TrashRecycleInterval;
        private RepeatedTimer repeatTimer;
        /// <summary>
        /// Pools created by RegisterPool(GameObject), keyed by their template object.
        /// </summary>
        private Dictionary<GameObject, Pool> m_GameObjectPool = new Dictionary<GameObject, Pool>();
        /// <summary>
        /// Instance-to-pool map shared by all pools. trashRecycle clears entries for instances
        /// destroyed outside the pool.
        /// </summary>
        private Dictionary<GameObject, Pool> m_LookUp = new Dictionary<GameObject, Pool>();

        /// <summary>
        /// Pending async Get callbacks and RegisterPool callbacks, polled in Update until their
        /// pool's load ends.
        /// </summary>
        private LinkedList<PoolWaitGetObj> waitGetObj = new LinkedList<PoolWaitGetObj>();
        private LinkedList<PoolWaitCreate> waitCreatePool = new LinkedList<PoolWaitCreate>();

        protected override void Awake()
        {
            base.Awake();
            cacheTransform = transform;
            // The trash recycling timer starts at Awake with the serialized interval.
            repeatTimer = RepeatedTimer.Repeat(m_TrashRecycleInterval, trashRecycle);
        }

        void Start () {
		
	    }

        /// <summary>
        /// Timers stop first. Each pool then gets OnParentDestroy instead of Destroy, so no pool
        /// edits m_Data or m_GameObjectPool while they are being enumerated.
        /// </summary>
        override protected void OnDestroy()
        {
            if (repeatTimer != null)
            {
                repeatTimer.Dispose();
                repeatTimer = null;
            }

            m_LookUp.Clear();
            m_LookUp = null;

            foreach (var pool in m_Data.Values)
            {
                pool.OnParentDestroy();
            }

            m_Data.Clear();
            m_Data = null;

            foreach (var pool in m_GameObjectPool.Values)
            {
                pool.OnParentDestroy();
            }

            m_GameObjectPool.Clear();
            m_GameObjectPool = null;

            waitGetObj.Clear();
            waitGetObj = null;

            waitCreatePool.Clear();
            waitCreatePool = null;

            cacheTransform = null;
            defaultPoolStrategy = null;
            trashRecycleRemoveKeys.Clear();
            trashRecycleRemoveKeys = null;
            base.OnDestroy();
        }

        private List<GameObject> trashRecycleRemoveKeys = new List<GameObject>();
        /// <summary>
        /// Removes lookup keys for instances destroyed elsewhere, which compare equal to null
        /// through Unity's overloaded ==. Keys go into a reused list first because the dictionary
        /// cannot change during enumeration.
        /// </summary>
        private void trashRecycle()
        {
            foreach (var k in m_LookUp.Keys)
            {
                if (k == null)
                {
                    trashRecycleRemoveKeys.Add(k);
                }
            }
            if (trashRecycleRemoveKeys.Count != 0)
            {
                foreach (var key in trashRecycleRemoveKeys)
                {
                    m_LookUp.Remove(key);
                }
                trashRecycleRemoveKeys.Clear();
            }
        }

        public void LoadResident()
        {
            if (residentLoaded)
            {
                return;
            }
            residentLoaded = true;
            foreach (AssetID path in m_AlwaysInPool)
            {
                RegisterPool(path, true);
            }
        }

        /// <summary>
        /// Affects only a pool that already exists. If it is set before the load finishes,
        /// createPool keeps it instead of applying the component or default strategy.
        /// </summary>
        public void SetPoolStrategy(AssetID assetId, PoolStrategy strategy)
        {
            Pool pool = getPool(assetId);
            if (pool != null)
            {
                pool.Strategy = strategy;
            }
        }

        public void SetPoolStrategy(GameObject obj, PoolStrategy strategy)
        {
            Pool pool = getPool(obj);
            if (pool != null)
            {
                pool.Strategy = strategy;
            }
        }

        /// <summary>
        /// Adds one reference to the asset's pool, creating the pool and starting its load when
        /// absent. The callback gets the pool's Error, which is null on success. It is called at
        /// once if the load has already ended, otherwise later from Update.
        /// </summary>
        public void RegisterPool(AssetID path, bool freeLoad = true, System.Action<string> callBack = null)
        {
            Pool pool = getPool(path);
            if (pool != null)
            {
                ++pool.RefCount;
                if (callBack != null)
                {
                    if (pool.clone != null || !string.IsNullOrEmpty(pool.Error))
                    {
                        callBack(pool.Error);
                    }
                    else
                    {
                        waitCreatePool.AddLast(new PoolWaitCreate(pool, callBack));
                    }
                }
            }
            else
            {
                pool = createPool(path, freeLoad);
                pool.RefCount = 1;
                m_Data.Add(path, pool);
                if (callBack != null)
                {
                    waitCreatePool.AddLast(new PoolWaitCreate(pool, callBack));
                }
            }
        }

        /// <summary>
        /// Hands an instance to the callback, at once if the template is loaded or after the load
        /// otherwise; a failed load yields null. The reference taken here lasts only until the
        /// callback runs, so a pool used only through Get can fall to zero right after and follow
        /// its PoolReleaseTime rule.
        /// </summary>
        public void Get(AssetID assetId, System.Action<GameObject> callBack, bool freeLoad = true)
        {
            Pool pool = getPool(assetId);
            if (pool != null)
            {
                ++pool.RefCount;
                if (pool.clone != null)
                {
                    GameObject obj = pool.pop();
                    if (obj != null)
                    {
                        // An instance is passed to ResidentObjectManager before activation.
                        MonoSingleton<ResidentObjectManager>.Singleton().ResidentObject(obj);
                        obj.SetActive(true);
                    }
                    --pool.RefCount;
                    callBack(obj);
                }
                else if (!string.IsNullOrEmpty(pool.Error))
                {
                    --pool.RefCount;
                    callBack(null);
                }
                else
                {
                    waitGetObj.AddLast(new PoolWaitGetObj(pool, callBack));
                }
            
            }
            else
            {
                pool = createPool(assetId, freeLoad);
                pool.RefCount = 1;
                m_Data.Add(assetId, pool);
                waitGetObj.AddLast(new PoolWaitGetObj(pool, callBack));
            }
        }

        /// <summary>
        /// Each queue is walked with the next node saved first, so removing the current finished
        /// waiter does not break the walk.
        /// </summary>
        private void Update()
        {
            if (waitGetObj.Count != 0)
            {
                var node = waitGetObj.First;
                LinkedListNode<PoolWaitGetObj> next;
                while (node != null)
                {
                    next = node.Next;
                    PoolWaitGetObj pwg = node.Value;
                    if (!pwg.Update())
                    {
                        waitGetObj.Remove(node);
                    }
                    node = next;
                }
            }
            if (waitCreatePool.Count != 0)
            {
                var node = waitCreatePool.First;
                LinkedListNode<PoolWaitCreate> next;
                while (node != null)
                {
                    next = node.Next;
                    PoolWaitCreate pwc = node.Value;
                    if (!pwc.Update())
                    {
                        waitCreatePool.Remove(node);
                    }
                    node = next;
                }
            }
        }

        /// <summary>
        /// The passed object becomes the template itself: it is deactivated, reparented under this
        /// component, and cloned by later Gets. If a pool is already found for it, the call only
        /// adds a reference. That includes an instance a pool created, because getPool falls back
        /// to the shared lookup.
        /// </summary>
        public void RegisterPool(GameObject obj)
        {
            Pool pool = getPool(obj);
            if (pool != null)
            {
                ++pool.RefCount;
            }
            else
            {
                pool = new Pool(m_LookUp, this);
                pool.RefCount = 1;
                pool.clone = obj;
                obj.SetActive(false);
                obj.transform.SetParent(poolParent);
                m_GameObjectPool.Add(obj, pool);
            }
        }

        public void UnregisterPool(AssetID path)
        {
            Pool pool = getPool(path);
            if (pool != null)
            {
                --pool.RefCount;
            }
        }
        /// <summary>
        /// On the last reference the object is detached from the pool parent before the count
        /// drops. Pool.Destroy leaves the template alive, so it is no longer held under this
        /// component.
        /// </summary>
        public void UnregisterPool(GameObject obj)
        {
            Pool pool = getPool(obj);
            if (pool != null)
            {
                if (pool.RefCount <= 1)
                {
                    obj.transform.SetParent(null);
                }
                --pool.RefCount;
            }
        }

        /// <summary>
        /// Starts the asset load and returns the pool at once. The load callback later sets either
        /// clone or Error, which is what the waiting queues poll for. A loaded template takes the
        /// strategy of its PoolStrategyComponent, or the default, unless one is already set.
        /// </summary>
        private Pool createPool(AssetID resPath, bool freeLoad)
        {
            Pool newPool = new Pool(resPath, m_LookUp, this);

            ResourceManager.Singleton().LoadObject(resPath,
                (UnityEngine.Object obj) =>
                {
                    if (obj == null)
                    {
                        newPool.Error = "PoolObj Loaded failed!AssetID=" + resPath.ToString();
                        return;
                    }
                    if (!(obj is GameObject))
                    {
                        newPool.Error = "PoolObj Loaded is not GameObject!AssetID=" + resPath.ToString();
                        return;
                    }
                    newPool.clone = obj as GameObject;
                    if (newPool.Strategy == null)
                    {
                        PoolStrategyComponent psc = newPool.clone.GetComponent<PoolStrategyComponent>();
                        if (psc != null)
                        {
                            newPool.Strategy = psc.Data;
                        }
                        else
                        {
                            newPool.Strategy = defaultPoolStrategy;
                        }
                    }
                }
            , freeLoad);
            return newPool;
        }

        /// <summary>
        /// Called from Pool.Destroy so that getPool no longer finds a destroyed pool.
        /// </summary>
        private void destroyAssetIdPool(AssetID assetId)
        {
            m_Data.Remove(assetId);
        }
        private void destroyGameObjectPool(GameObject obj)
        {
            m_GameObjectPool.Remove(obj);
        }

        /// <summary>
        /// Synchronous variant that returns null when no pool exists or its template is not loaded
        /// yet. It neither creates a pool nor changes the reference count. Without a parent, the
        /// instance goes to ResidentObjectManager.
        /// </summary>
        public GameObject Get(AssetID key, Transform parent = null)
        {
            Pool pool = getPool(key);
            if (pool != null)
            {
                GameObject obj = pool.pop();
                if (obj != null)
                {
                    if(parent == null)
                    {
                        MonoSingleton<ResidentObjectManager>.Singleton().ResidentObject(obj);
                    }
                    else
                    {
                        obj.transform.SetParent(parent);
                    }
                    obj.SetActive(true);
                    return obj;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Works like the AssetID overload, but the key may be a registered template or any
        /// instance a pool created.
        /// </summary>
        public GameObject Get(GameObject key, Transform parent = null)
        {
            Pool pool = getPool(key);
            if (pool != null)
            {
                GameObject obj = pool.pop();
                if (obj != null)
                {
                    if (parent == null)
                    {
                        MonoSingleton<ResidentObjectManager>.Singleton().ResidentObject(obj);
                    }
                    else
                    {
                        obj.transform.SetParent(parent);
                    }
                    obj.SetActive(true);
                    return obj;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// An object that a live pool created is deactivated, moved under the pool parent and
        /// pushed back. Anything else, including instances of a destroyed pool, is destroyed.
        /// </summary>
        public void Release(GameObject obj)
        {
            if (obj == null)
                return;

            Pool pool = getPoolInLoockUp(obj);
            if (pool != null)
            {
                obj.SetActive(false);
                obj.transform.SetParent(poolParent);
                pool.push(obj);
            }
            else
            {
                Destroy(obj);
            }
        }

        private Pool getPool(AssetID key)
        {
            Pool p = null;
            m_Data.TryGetValue(key, out p);
            return p;
        }

        /// <summary>
        /// Checks registered templates first, then the instance lookup.
        /// </summary>
        private Pool getPool(GameObject key)
        {
            Pool p = null;
            m_GameObjectPool.TryGetValue(key, out p);
            if (p == null)
            {
                p = getPoolInLoockUp(key);
            }
            return p;
        }

        private Pool getPoolInLoockUp(GameObject insObj)
        {
            Pool p = null;
            m_LookUp.TryGetValue(insObj, out p);
            return p;
        }

        private Transform poolParent
        {
            get
            {
                return cacheTransform;
            }
        }
    }
}
