/*
 * Stores one grid cell's ground type and the terrain heights at its four corners, which SceneGrid
 * reads when building corner positions.
 */
using UnityEngine;

public class SceneCell
{
    /// <summary>
    /// Values are explicit from 0, so Block is an enum field's default, while a new cell starts as
    /// Walkable through the field initializer.
    /// </summary>
    public enum GroudType
    {
        Block = 0,
        Walkable,
        Safety,
    }
    /// <summary>
    /// In SceneGrid's getters, left and right are the low and high row edges along x, and top and
    /// bottom the low and high column edges along z.
    /// </summary>
    [SerializeField, Tooltip("The height of left top corner")]
    private float heightLT = 0;

    [SerializeField, Tooltip("The height of right top corner")]
    private float heightRT = 0;

    [SerializeField, Tooltip("The height of left bottom of corner")]
    private float heightLB = 0;

    [SerializeField, Tooltip("The height of right bottom of corner")]
    private float heightRB = 0;

    [SerializeField, Tooltip("The ground type for this cell")]
    private GroudType ground = GroudType.Walkable;

    public float HeightLT
    {
        get
        {
            return heightLT;
        }

        set
        {
            heightLT = value;
        }
    }

    public float HeightRT
    {
        get
        {
            return heightRT;
        }

        set
        {
            heightRT = value;
        }
    }

    public float HeightLB
    {
        get
        {
            return heightLB;
        }

        set
        {
            heightLB = value;
        }
    }

    public float HeightRB
    {
        get
        {
            return heightRB;
        }

        set
        {
            heightRB = value;
        }
    }

    public GroudType Ground
    {
        get
        {
            return ground;
        }

        set
        {
            ground = value;
        }
    }
}
