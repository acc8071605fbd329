/*
 * Defers a pooled-object request until the pool's load ends, polled from GameObjectPool.Update. On
 * that tick it pops an instance, which is null if the load failed, activates it, and passes it to
 * the callback. It then releases the reference that Get took for the request, and from then on
 * returns false so the owner removes it.
 */
using UnityEngine;
using Nirvana;

namespace CALNORIX
{
    public class PoolWaitGetObj
    {
        private GameObjectPool.Pool pool;
        private System.Action<GameObject> callBack;
        private bool completed;
        public PoolWaitGetObj(GameObjectPool.Pool pool, System.Action<GameObject> callBack)
        {
            this.pool = pool;
            this.callBack = callBack;
        }

        public bool Update()
        {
            if (completed)
                return false;

            if (pool.clone != null || !string.IsNullOrEmpty(pool.Error))
            {
                completed = true;
                GameObject obj = pool.pop();
                if (obj != null)
                {
                    // Unlike the direct Get paths, this checks that the resident manager still
                    // exists.
                    if (MonoSingleton<ResidentObjectManager>.Singleton() != null)
                    {
                        MonoSingleton<ResidentObjectManager>.Singleton().ResidentObject(obj);
                    }
                    obj.SetActive(true);
                }
                callBack(obj);
                // The request's reference is released only after the callback, so a callback that
                // takes its own reference keeps the pool from reaching zero.
                pool.RefCount--;
                return false;
            }
            return true;
        }
    }
}
