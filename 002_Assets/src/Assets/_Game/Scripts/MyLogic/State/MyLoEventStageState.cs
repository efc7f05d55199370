/*
 * Empty view-side wrapper over LoEventStageStateComponent and its info; no behaviour.
 */
using Common;
using UnityEngine;

public class MyLoEventStageState : MyComponent<LoEventStageStateComponent, LoEventStageStateComponentInfo>
{
}
