/*
 * Empty view-side wrapper over LogicComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyLogic : MyComponent<LogicComponent>
{
}
