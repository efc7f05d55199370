/*
 * Empty view-side wrapper over GameFailedPlayerDieComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyGameFailedPlayerDie : MyComponent<GameFailedPlayerDieComponent>
{
}
