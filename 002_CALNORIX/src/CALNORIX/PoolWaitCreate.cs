/*
 * Waits for a pool's asset load to end and reports it once. Update returns true while still
 * waiting. On the tick the pool has a template or an error, it invokes the callback with the
 * pool's Error, which is null on success, and returns false so the owner drops the waiter.
 */
using UnityEngine;
using Nirvana;

namespace CALNORIX
{
    public class PoolWaitCreate
    {
        private GameObjectPool.Pool pool;
        private System.Action<string> callBack;
        private bool completed;
        public PoolWaitCreate(GameObjectPool.Pool pool, System.Action<string> callBack)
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
                callBack(pool.Error);
                return false;
            }
            return true;
        }
    }
}
