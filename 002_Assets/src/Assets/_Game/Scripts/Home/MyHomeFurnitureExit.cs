/*
 * Empty view-side wrapper over HomeFurnitureExitComponent and its info; no behaviour.
 */
using Common;
using UnityEngine;

public class MyHomeFurnitureExit : MyComponent<HomeFurnitureExitComponent, HomeFurnitureExitComponentInfo>
{
}
