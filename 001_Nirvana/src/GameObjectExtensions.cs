/*
 * Extension methods on GameObject.
 */
using UnityEngine;

namespace Nirvana
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Returns the component of type T already on the object, and adds one only when
        /// GetComponent finds none.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }
    }
}
