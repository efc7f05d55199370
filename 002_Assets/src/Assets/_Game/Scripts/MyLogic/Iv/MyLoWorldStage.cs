/*
 * Empty view-side wrapper over LoWorldStageComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;

public class MyLoWorldStage : MyComponent<LoWorldStageComponent, LoWorldStageComponentInfo>
{
}
