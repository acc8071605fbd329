/*
 * Base of the scene's manager components. Singleton() returns the instance that registered itself in
 * Awake, or null when there is none or it was destroyed; it never creates one, because the managers
 * carry configuration set up in the scene.
 */
using UnityEngine;

namespace CALNORIX
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Singleton()
        {
            return instance != null ? instance : null;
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
