/*
 * Empty view-side wrapper over HomeActionFurnitureComponent and its info; no behaviour.
 */
using Common;
using UnityEngine;

public class MyHomeActionFurniture : MyComponent<HomeActionFurnitureComponent, HomeActionFurnitureComponentInfo>
{
    
}
