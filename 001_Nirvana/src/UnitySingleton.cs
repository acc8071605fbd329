/*
 * Base of components that exist once and are reached through their class. The instance is the one
 * that registered itself in Awake; when there is none, the first use makes one on its own object,
 * which survives scene loads.
 */
using UnityEngine;

namespace Nirvana
{
    public class UnitySingleton<T> : MonoBehaviour where T : UnitySingleton<T>
    {
        private static T instance;

        protected static T Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).FullName);
                    DontDestroyOnLoad(go);
                    go.AddComponent<T>();
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            instance = (T)this;
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
