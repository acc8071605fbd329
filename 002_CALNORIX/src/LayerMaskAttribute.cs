/*
 * An empty PropertyAttribute subclass with no fields or behaviour.
 */
using UnityEngine;

public class LayerMaskAttribute : PropertyAttribute
{
}
