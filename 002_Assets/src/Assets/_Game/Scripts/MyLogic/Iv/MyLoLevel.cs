/*
 * Empty view-side wrapper over LoLevelComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;

public class MyLoLevel : MyComponent<LoLevelComponent, LoLevelComponentInfo>
{
}
