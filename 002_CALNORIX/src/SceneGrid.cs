/*
 * Holds a row-major rectangle of SceneCell objects in a flat array, where cell (row, column) sits
 * at index row * Column + column. Build allocates fresh cells when the count changes, Resize keeps
 * the overlapping cells, and the position getters map indices to world x and z using cellSize,
 * with x taken from the row and z from the column.
 */
using UnityEngine;

[SerializeField]
public class SceneGrid
{
    [SerializeField, Tooltip("The row count in this grid.")]
    private int row;

    [SerializeField, Tooltip("The column in this grid")]
    private int column;

    /// <summary>
    /// Defaults to half a unit per cell on each axis.
    /// </summary>
    [SerializeField, Tooltip("The size of each cell.")]
    private Vector2 cellSize = new Vector2(0.5f, 0.5f);

    [SerializeField, Tooltip("The cell list of this grid")]
    private SceneCell[] cells;

    public int Row
    {
        get
        {
            return row;
        }
    }

    public int Column
    {
        get
        {
            return column;
        }
    }

    /// <summary>
    /// Gets or sets the size of the cell.
    /// </summary>
    /// <value>The size of the cell.</value>
    public Vector2 CellSize
    {
        get
        {
            return this.cellSize;
        }

        set
        {
            this.cellSize = value;
        }
    }

    public void Build(int row, int column)
    {
        this.row = row;
        this.column = column;

        // Existing cells are kept when the count already matches, even if row and column swap, and
        // a non-positive size updates row and column but leaves cells as they were. Build(2, 3) on
        // an empty grid creates 6 cells.
        if (null == cells || this.row * this.column != cells.Length)
        {
            if (this.row > 0 && this.column > 0)
            {
                cells = new SceneCell[this.row * this.column];
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = new SceneCell();
                }
            }
        }
    }

    /// <summary>
    /// Resize the specified row and column.
    /// </summary>
    /// <param name="row">Row.</param>
    /// <param name="column">Column.</param>
    public void Resize(int row, int column)
    {
        SceneCell[] newCells = new SceneCell[row * column];
        if (null != cells)
        {
            for (int x = 0; x < row; x++)
            {
                for (int z = 0; z < column; z++)
                {
                    // Cells inside both old and new bounds keep their object references and the
                    // rest are new. Going from 2x3 to 3x2, cell (1, 1) moves from old index 4 to
                    // new index 3, and row 2 is new.
                    if (x < this.row && z < this.column)
                    {
                        // copy cell data
                        newCells[x * column + z] = cells[x * this.column + z];
                    }
                    else
                    {
                        newCells[x * column + z] = new SceneCell();
                    }
                }
            }
        }
        else
        {
            for (int x = 0; x < row; x++)
            {
                for (int z = 0; z < column; z++)
                {
                    newCells[x * column + z] = new SceneCell();
                }
            }
        }

        cells = newCells;
        this.row = row;
        this.column = column;
    }

    /// <summary>
    /// Gets the cell.
    /// </summary>
    /// <returns>The cell.</returns>
    /// <param name="row">Row.</param>
    /// <param name="column">Column.</param>
    public SceneCell GetCell(int row, int column)
    {
        if (row >= 0 && row < this.row && column >= 0 && column < this.column)
        {
            return cells[row * this.column + column];
        }
        else
        {
            // Out-of-range requests are logged and return null.
            Debug.Log("row = " + row + ", column = " + column);
        }

        return null;
    }

    public Vector2 GetCellPosition(int row, int column)
    {
        // Cell centre: with cellSize 0.5, cell (2, 3) gives (1.25, 1.75).
        return new Vector2((row + .5f) * cellSize.x, (column + .5f) * cellSize.y);
    }

    public Vector3 GetCellPositionLT(int row, int column)
    {
        // The height comes straight from GetCell, so row and column must be in range. For cell (2,
        // 3) with cellSize 0.5, LT has x 1.0 and z 1.5, and RB has x 1.5 and z 2.0.
        return new Vector3(row * cellSize.x, GetCell(row, column).HeightLT, column * cellSize.y);
    }

    public Vector3 GetCellPositionRT(int row, int column)
    {
        return new Vector3((row + 1) * cellSize.x, GetCell(row, column).HeightRT, column * cellSize.y);
    }

    public Vector3 GetCellPositionLB(int row, int column)
    {
        return new Vector3(row * CellSize.x, GetCell(row, column).HeightLB, (column + 1) * cellSize.y);
    }

    public Vector3 GetCellPositionRB(int row, int column)
    {
        return new Vector3((row + 1) * CellSize.x, GetCell(row, column).HeightRB, (column + 1) * cellSize.y);
    }
}
