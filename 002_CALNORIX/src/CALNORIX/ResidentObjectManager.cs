/*
 * Reparents objects under the singleton manager's transform, so they move with it and are
 * destroyed when it is; null is ignored.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using Nirvana;


namespace CALNORIX
{
    public class ResidentObjectManager : MonoSingleton<ResidentObjectManager>
    {
        public void ResidentObject(GameObject obj)
        {
            if (obj != null)
            {
                obj.transform.parent = this.transform;
            }
        }
    }
}
