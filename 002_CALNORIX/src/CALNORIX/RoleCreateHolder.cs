/*
 * A component with no behaviour, because both Start and OnDestroy have empty bodies.
 */
using UnityEngine;

namespace CALNORIX
{
    public class RoleCreateHolder : MonoBehaviour
    {

        void Start()
        {

        }

        private void OnDestroy()
        {
            
        }
    }
}
