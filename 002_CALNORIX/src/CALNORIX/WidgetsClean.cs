/*
 * Clears the widgets that were made under this object at run time: the children it had when it
 * woke (the parts of the prefab) stay; CleanWidget takes every child added since out of the
 * hierarchy at once and destroys it, so the list can be filled again in the same frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CALNORIX
{
    public class WidgetsClean : MonoBehaviour
    {
        private readonly List<Transform> ownChildren = new List<Transform>();

        private void Awake()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                ownChildren.Add(transform.GetChild(i));
            }
        }

        public void CleanWidget()
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Transform child = transform.GetChild(i);
                if (!ownChildren.Contains(child))
                {
                    child.SetParent(null);
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
