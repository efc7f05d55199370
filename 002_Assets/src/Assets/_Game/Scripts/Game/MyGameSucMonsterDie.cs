/*
 * Empty view-side wrapper over GameSucMonsterDieComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyGameSucMonsterDie : MyComponent<GameSucMonsterDieComponent>
{
}
