/*
 * Adds only an inspector-set RelativeGridPos alongside the furniture component.
 */
using Common;
using UnityEngine;

public class MyHomeFurniture : MyComponent<HomeFurnitureComponent, HomeFurnitureComponentInfo>
{
    [Tooltip("相对格子原点的格子坐标")]
    public Vector2 RelativeGridPos;
}
