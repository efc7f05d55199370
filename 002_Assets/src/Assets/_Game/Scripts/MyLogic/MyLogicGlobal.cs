/*
 * Empty view-side wrapper over LogicGlobalComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyLogicGlobal : MyComponent<LogicGlobalComponent>
{
}
