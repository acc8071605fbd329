/*
 * Editor attributes: the inspector edits the marked field through the named property, so that the
 * property's setter runs (and marks its owner dirty). SetCustomDrawerProperty does the same with a
 * custom drawer for the field's type. Nothing reads them at run time.
 */
using UnityEngine;

namespace Crystal
{
    public class SetPropertyAttribute : PropertyAttribute
    {
        public string Name { get; private set; }

        public SetPropertyAttribute(string name)
        {
            Name = name;
        }
    }

    public class SetCustomDrawerPropertyAttribute : SetPropertyAttribute
    {
        public SetCustomDrawerPropertyAttribute(string name) : base(name)
        {
        }
    }
}
