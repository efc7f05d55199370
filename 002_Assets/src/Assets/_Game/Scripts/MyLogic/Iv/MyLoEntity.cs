/*
 * Empty view-side wrapper over LoEntityComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;

public class MyLoEntity : MyComponent<LoEntityComponent, LoEntityComponentInfo>
{
}
