/*
 * Component that stores a serialized pool strategy on a GameObject.
 */
using UnityEngine;

namespace CALNORIX
{
    public class PoolStrategyComponent : MonoBehaviour
    {
        [SerializeField]
        internal GameObjectPool.PoolStrategy Data;
    }
}
