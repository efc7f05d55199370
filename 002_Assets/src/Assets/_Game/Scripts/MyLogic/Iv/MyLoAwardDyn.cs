/*
 * Empty view-side wrapper over LoAwardDynComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;

public class MyLoAwardDyn : MyComponent<LoAwardDynComponent, LoAwardDynComponentInfo>
{
}
