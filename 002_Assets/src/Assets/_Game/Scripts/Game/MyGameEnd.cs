/*
 * Empty view-side wrapper over GameEndComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyGameEnd : MyComponent<GameEndComponent>
{
}
