/*
 * Empty view-side wrapper over LoTransformComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;

public class MyLoTransform : MyComponent<LoTransformComponent, LoTransformComponentInfo>
{
}
