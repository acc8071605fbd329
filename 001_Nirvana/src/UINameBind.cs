/*
 * A table of named widgets stored on a UI prefab, so that Lua can reach a window's parts by name
 * instead of by hierarchy path. Names may repeat; Find answers the first pair with the name. Search
 * answers every pair whose name contains the text; Sort orders the pairs by name (ordinal, pairs with
 * the same name keep their order).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Nirvana
{
    public class UINameBind : MonoBehaviour
    {
        [Serializable]
        public class BindPair
        {
            public string Name;
            public GameObject Widget;
        }

        public BindPair[] binds = new BindPair[0];

        public GameObject Find(string name)
        {
            foreach (BindPair pair in binds)
            {
                if (pair != null && pair.Name == name)
                {
                    return pair.Widget != null ? pair.Widget : null;
                }
            }
            return null;
        }

        public BindPair[] Search(string name)
        {
            var found = new List<BindPair>();
            foreach (BindPair pair in binds)
            {
                if (pair != null && pair.Name != null && pair.Name.IndexOf(name ?? string.Empty, StringComparison.Ordinal) >= 0)
                {
                    found.Add(pair);
                }
            }
            return found.ToArray();
        }

        public BindPair[] GetAllKeys()
        {
            return binds;
        }

        public void Sort()
        {
            // OrderBy is stable: pairs with the same name keep their order.
            binds = binds.OrderBy(pair => pair != null ? pair.Name : null, StringComparer.Ordinal).ToArray();
        }
    }
}
