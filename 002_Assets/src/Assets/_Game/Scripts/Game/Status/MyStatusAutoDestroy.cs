/*
 * Empty view-side wrapper over StatusAutoDestroyComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyStatusAutoDestroy : MyComponent<StatusAutoDestroyComponent>
{
}
