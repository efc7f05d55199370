/*
 * Thin facade that passes grid-to-position, direction-to-rotation and position-to-grid conversions
 * straight to the underlying GridGroundComponent.
 */
using Common;
using UnityEngine;

public class MyGridGround : MyComponent<GridGroundComponent, GridGroundComponentInfo>
{
    public Vector3 GridToPos(Pos2d grid)
    {
        return Component.GridToPos(grid);
    }

    public Quaternion DirToRotation(Direction dir)
    {
        return Component.DirToRotation(dir);
    }

    public Pos2d PosToGrid(Vector3 pos)
    {
        return Component.PosToGrid(pos);
    }
}
